/*
 * The room's wall grid: context.wallWidth columns (the wall behind the floor's last row, then the
 * one behind its last column) of roomSize.height rows. A wall cell is drawn above the floor cell
 * it stands behind. The manager finds the cells of a rectangle (x columns, y rows) and the cell
 * nearest a point, and lights the cells for the furniture being moved (Commit).
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomGridWallManager
{
	readonly RoomContext context;
	readonly RoomGridWall[,] grids;

	public RoomGridWallManager(RoomContext in_context)
	{
		context = in_context;
		int width = context.roomSize.width;
		int depth = context.roomSize.depth;
		float halfWidth = context.gridUnit.imageSize.x * 0.5f;
		float halfHeight = context.gridUnit.height * 0.5f;
		grids = new RoomGridWall[context.wallWidth, context.roomSize.height];
		for (int x = 0; x < context.wallWidth; x++)
		{
			// the floor cell the column stands behind, and the side of it the wall is on
			RoomGridFloor floor = x < width ? context.gridFloorManager.GetGrid(depth - 1, x) : context.gridFloorManager.GetGrid(width + depth - 1 - x, width - 1);
			Vector2 edge = floor.center + new Vector2(x < width ? -halfWidth : halfWidth, halfHeight) * 0.5f;
			for (int y = 0; y < context.roomSize.height; y++)
			{
				grids[x, y] = new RoomGridWall(x, y, edge + new Vector2(0f, (y + 0.5f) * context.gridUnit.height));
			}
		}
	}

	public List<RoomGridWall> DeploymentToWall(RoomRect in_rect)
	{
		List<RoomGridWall> list = new List<RoomGridWall>();
		for (int y = Mathf.Max(0, in_rect.bottom); y <= Mathf.Min(context.roomSize.height - 1, in_rect.top); y++)
		{
			for (int x = Mathf.Max(0, in_rect.left); x <= Mathf.Min(context.wallWidth - 1, in_rect.right); x++)
			{
				list.Add(grids[x, y]);
			}
		}
		return list;
	}

	/// <summary>
	/// The wall cell nearest to in_pos; unless in_isIgnoreOutside, null when in_pos is more than a
	/// cell away from the wall.
	/// </summary>
	public RoomGridWall GetNearGrid(Vector2 in_pos, bool in_isIgnoreOutside)
	{
		RoomGridWall near = null;
		float nearDistance = float.MaxValue;
		foreach (RoomGridWall grid in grids)
		{
			float distance = Vector2.Distance(grid.center, in_pos);
			if (distance < nearDistance)
			{
				near = grid;
				nearDistance = distance;
			}
		}
		if (!in_isIgnoreOutside && nearDistance > context.gridUnit.imageSize.x) return null;
		return near;
	}

	public void Commit()
	{
		foreach (RoomGridWall grid in grids) grid.ClearHighlight();
		RoomFurnitureBase target = context.contentChaser.target as RoomFurnitureBase;
		if (target != null) target.OnUpdateWallGrid();
	}
}
