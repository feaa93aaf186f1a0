/*
 * A content of the room grid (a piece of furniture, or a group standing as one): where it stands
 * (cell x and z on the floor, y levels up), its size in cells, its anchor in its footprint
 * (offset), the way it faces (direction 0, or 1 turned so that width and depth swap), the
 * floor rectangle it covers (rect, drawRect) and its place in the drawing order.
 */
using UnityEngine;

public abstract class RoomContentBase : PrefabBehaviour
{
	protected RoomContext context;
	public RoomAxis cell;
	public RoomAxis offset;
	public RoomSize size;
	public int direction;
	public RoomRect rect;
	public RoomRect drawRect;
	public int drawOrder;

	private RoomGridBase _activeGrid;

	public abstract RoomDefine.CONTENT_TYPE contentType { get; }
	public abstract RoomDefine.RIDE_TYPE rideType { get; }

	/// <summary>
	/// The level of its top.
	/// </summary>
	public int topHeight
	{
		get { return cell.y + size.height; }
	}

	/// <summary>
	/// How many places of the drawing order it takes.
	/// </summary>
	public virtual int drawOrderRange
	{
		get { return 1; }
	}

	/// <summary>
	/// The floor cell it stands on.
	/// </summary>
	public virtual RoomGridBase activeGrid
	{
		get { return _activeGrid; }
	}

	/// <summary>
	/// What moves and stands as one: itself, or the group it is part of.
	/// </summary>
	public virtual RoomContentBase entity
	{
		get { return this; }
	}

	public virtual void Prepare(RoomContext in_context)
	{
		context = in_context;
	}

	/// <summary>
	/// Stands on the floor cell in_grid (its cell x and z become the cell's).
	/// </summary>
	protected void SetActiveGrid(RoomGridBase in_grid)
	{
		_activeGrid = in_grid;
		if (in_grid != null)
		{
			cell.x = in_grid.cell.x;
			cell.z = in_grid.cell.z;
		}
	}

	public virtual void Alignment(RoomGridBase in_grid)
	{
		SetActiveGrid(in_grid);
		UpdateRect();
	}

	/// <summary>
	/// Moves to the floor cell nearest to a point of the room (a drag); unless in_isIgnoreOutside,
	/// a point off the floor moves nothing.
	/// </summary>
	public virtual void Alignment(Vector2 in_pos, bool in_isIgnoreOutside)
	{
		RoomGridBase grid = context.gridFloorManager.GetNearGrid(in_pos, in_isIgnoreOutside);
		if (grid != null && !ReferenceEquals(grid, activeGrid))
		{
			Alignment(grid);
		}
	}

	/// <summary>
	/// The floor rectangle it covers from its cell, turned by its direction.
	/// </summary>
	public virtual void UpdateRect()
	{
		RoomUtility.CreateRect(this, ref rect, cell);
		RoomUtility.InvertRect(this, ref rect, cell);
		drawRect = rect;
	}

	public virtual void SetDrawOrder(int in_baseOrder)
	{
		drawOrder = in_baseOrder;
	}

	/// <summary>
	/// The touch that moved it ended.
	/// </summary>
	public virtual void OnTouchEnd()
	{
	}
}
