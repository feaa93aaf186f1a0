/*
 * A node of a relation tree: a piece of furniture and the furniture standing on it. The tree's
 * root moves and its children follow.
 */
using System;
using System.Collections.Generic;

public class RoomFurnitureRelationNode
{
	public RoomFurnitureBase node { get; private set; }
	readonly List<RoomFurnitureRelationNode> children = new List<RoomFurnitureRelationNode>();

	public RoomFurnitureRelationNode(RoomFurnitureBase in_node)
	{
		node = in_node;
	}

	/// <summary>
	/// Furniture stands on the root.
	/// </summary>
	public bool isRelation
	{
		get { return children.Count > 0; }
	}

	public void AddChild(RoomFurnitureRelationNode in_child)
	{
		children.Add(in_child);
	}

	/// <summary>
	/// The furniture is in the tree (the root included).
	/// </summary>
	public bool Contains(RoomFurnitureBase in_furniture)
	{
		if (ReferenceEquals(node, in_furniture)) return true;
		foreach (RoomFurnitureRelationNode child in children)
		{
			if (child.Contains(in_furniture)) return true;
		}
		return false;
	}

	/// <summary>
	/// Calls in_action on the furniture of the tree below the root, each after what stands on it.
	/// </summary>
	public void PostOrder(Action<RoomFurnitureBase> in_action)
	{
		foreach (RoomFurnitureRelationNode child in children)
		{
			child.PostOrder(in_action);
			in_action(child.node);
		}
	}
}
