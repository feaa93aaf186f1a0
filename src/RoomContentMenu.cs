/*
 * The menu beside furniture being placed or moved: its buttons in order; pushing an enabled one
 * does what it does.
 */
using System.Collections.Generic;

public class RoomContentMenu
{
	public List<RoomContentMenuItem> items { get; private set; }

	public RoomContentMenu(List<RoomContentMenuItem> in_items)
	{
		items = new List<RoomContentMenuItem>(in_items);
		items.Sort((a, b) => a.order.CompareTo(b.order));
	}

	public void SetEnableItem(int in_id, bool in_enable)
	{
		foreach (RoomContentMenuItem item in items)
		{
			if (item.id == in_id) item.enable = in_enable;
		}
	}

	/// <summary>
	/// The button with id in_id was pushed.
	/// </summary>
	public void Push(int in_id)
	{
		foreach (RoomContentMenuItem item in items)
		{
			if (item.id == in_id && item.enable) item.callback();
		}
	}
}
