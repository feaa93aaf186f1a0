/*
 * A cell of the room's floor or wall grid: its place (cell), its middle on the screen, the room
 * contents standing on it, and the colour it is lit in while furniture is moved over it.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RoomGridBase
{
	public RoomAxis cell;
	public Vector2 center { get; protected set; }
	public List<RoomContentBase> contents { get; private set; } = new List<RoomContentBase>();
	public Color highlight { get; private set; }

	public bool IsEmpty()
	{
		return contents.Count == 0;
	}

	public void AttachContent(RoomContentBase in_content)
	{
		if (!contents.Contains(in_content)) contents.Add(in_content);
	}

	public void DetachContent(RoomContentBase in_content)
	{
		contents.Remove(in_content);
	}

	public void SetHighlight(RoomContentBase in_content, Color in_color)
	{
		highlight = in_color;
	}

	public void ClearHighlight()
	{
		highlight = default(Color);
	}
}
