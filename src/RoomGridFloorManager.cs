/*
 * The room's floor grid, roomSize.depth x roomSize.width cells. Cell (z, x) is drawn with its
 * middle at ((x - z) * w, (x + z) * h), w and h half the cell picture's width and the diamond's
 * height: (0, 0) is the front corner of the room, x runs to the right and z to the left, both
 * going back. The manager finds the cells of a rectangle, keeps which contents stand on which
 * cells, finds the height furniture can stand at and the furniture stacked on a piece (the relation
 * tree that moves with it), and lights the cells under the furniture being moved (Commit).
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomGridFloorManager
{
	readonly RoomContext context;
	readonly RoomGridFloor[,] grids;

	public RoomGridFloorManager(RoomContext in_context)
	{
		context = in_context;
		float halfWidth = context.gridUnit.imageSize.x * 0.5f;
		float halfHeight = context.gridUnit.height * 0.5f;
		grids = new RoomGridFloor[context.roomSize.depth, context.roomSize.width];
		for (int z = 0; z < context.roomSize.depth; z++)
		{
			for (int x = 0; x < context.roomSize.width; x++)
			{
				grids[z, x] = new RoomGridFloor(z, x, new Vector2((x - z) * halfWidth, (x + z) * halfHeight), halfWidth, halfHeight);
			}
		}
	}

	/// <summary>
	/// The cell (in_z, in_x), or null outside the floor.
	/// </summary>
	public RoomGridFloor GetGrid(int in_z, int in_x)
	{
		if (in_z < 0 || in_x < 0 || in_z >= context.roomSize.depth || in_x >= context.roomSize.width) return null;
		return grids[in_z, in_x];
	}

	/// <summary>
	/// The floor cells inside the rectangle.
	/// </summary>
	public List<RoomGridFloor> DeploymentToFloor(RoomRect in_rect)
	{
		List<RoomGridFloor> list = new List<RoomGridFloor>();
		for (int z = in_rect.bottom; z <= in_rect.top; z++)
		{
			for (int x = in_rect.left; x <= in_rect.right; x++)
			{
				RoomGridFloor grid = GetGrid(z, x);
				if (grid != null) list.Add(grid);
			}
		}
		return list;
	}

	public void AttachToFloor(RoomContentBase in_content)
	{
		foreach (RoomGridFloor grid in DeploymentToFloor(in_content.rect)) grid.AttachContent(in_content);
	}

	public void DetachToFloor(RoomContentBase in_content)
	{
		foreach (RoomGridFloor grid in DeploymentToFloor(in_content.rect)) grid.DetachContent(in_content);
	}

	/// <summary>
	/// The cell to put in_grid's content on so that its rectangle lies on the floor.
	/// </summary>
	public RoomGridBase AdjustFloorByRect(RoomGridBase in_grid, RoomRect in_rect)
	{
		int dx = in_rect.left < 0 ? -in_rect.left : Mathf.Min(0, context.roomSize.width - 1 - in_rect.right);
		int dz = in_rect.bottom < 0 ? -in_rect.bottom : Mathf.Min(0, context.roomSize.depth - 1 - in_rect.top);
		return GetGrid(in_grid.cell.z + dz, in_grid.cell.x + dx);
	}

	/// <summary>
	/// The cell nearest to in_pos; unless in_isIgnoreOutside, null when in_pos is more than a cell
	/// away from the floor.
	/// </summary>
	public RoomGridFloor GetNearGrid(Vector2 in_pos, bool in_isIgnoreOutside)
	{
		return Nearest(in_pos, in_isIgnoreOutside, grid => true);
	}

	/// <summary>
	/// The cell along the back walls (the last row or column) nearest to in_pos; unless
	/// in_isIgnoreOutside, null when in_pos is more than a cell away from them.
	/// </summary>
	public RoomGridFloor GetNearGridOfBorder(Vector2 in_pos, bool in_isIgnoreOutside)
	{
		return Nearest(in_pos, in_isIgnoreOutside, grid => grid.cell.z == context.roomSize.depth - 1 || grid.cell.x == context.roomSize.width - 1);
	}

	RoomGridFloor Nearest(Vector2 in_pos, bool in_isIgnoreOutside, System.Func<RoomGridFloor, bool> in_isTarget)
	{
		RoomGridFloor near = null;
		float nearDistance = float.MaxValue;
		foreach (RoomGridFloor grid in grids)
		{
			if (!in_isTarget(grid)) continue;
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

	/// <summary>
	/// The furniture standing on in_root's top, and on theirs, as the root's relation tree; each
	/// keeps where it stands from the root (relation).
	/// </summary>
	public void CreateRelationTree(ref RoomFurnitureRelationNode in_root)
	{
		AddRelation(in_root, in_root);
	}

	void AddRelation(RoomFurnitureRelationNode in_parent, RoomFurnitureRelationNode in_root)
	{
		foreach (RoomGridFloor grid in DeploymentToFloor(in_parent.node.rect))
		{
			foreach (RoomContentBase content in grid.contents.ToArray())
			{
				RoomFurnitureBase furniture = content as RoomFurnitureBase;
				if (furniture == null || furniture.cell.y != in_parent.node.topHeight || in_root.Contains(furniture)) continue;
				furniture.relation.x = furniture.cell.x - in_root.node.cell.x;
				furniture.relation.z = furniture.cell.z - in_root.node.cell.z;
				furniture.relation.y = furniture.cell.y - in_root.node.cell.y;
				furniture.isRelationTarget = true;
				RoomFurnitureRelationNode child = new RoomFurnitureRelationNode(furniture);
				in_parent.AddChild(child);
				AddRelation(child, in_root);
			}
		}
	}

	/// <summary>
	/// The lowest height in_content can stand at on its cells: the top of the highest other
	/// content there, or -1 when one there can hold nothing.
	/// </summary>
	public int GetProperHeight(RoomFurnitureBase in_content)
	{
		int proper = 0;
		foreach (RoomGridFloor grid in DeploymentToFloor(in_content.rect))
		{
			foreach (RoomContentBase content in grid.contents)
			{
				if (content.entity == in_content.entity) continue;
				if (in_content.relationTree != null && in_content.relationTree.Contains(content as RoomFurnitureBase)) continue;
				if (content.rideType == RoomDefine.RIDE_TYPE.NONE) return -1;
				proper = Mathf.Max(proper, content.topHeight);
			}
		}
		return proper;
	}

	/// <summary>
	/// The height of the furniture moved: the grid is lit the same at any height, so it is not kept.
	/// </summary>
	public void SetHeight(int in_height)
	{
	}

	/// <summary>
	/// Lights the cells again for the furniture being moved.
	/// </summary>
	public void Commit()
	{
		foreach (RoomGridFloor grid in grids) grid.ClearHighlight();
		RoomFurnitureBase target = context.contentChaser.target as RoomFurnitureBase;
		if (target != null) target.OnUpdateFloorGrid();
	}
}
