/*
 * A pooled list laid out as a grid: row index i sits in cell (i % maxPerLine, i / maxPerLine) of
 * cellWidth x cellHeight (maxPerLine 0 for one line). A row is shown while its cell, moved by the
 * scroll of the list, is inside the visible area of displayWidth x displayHeight from the list's
 * top left (SetArea).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolPrefabStrageGrid : MonoBehaviour, IPoolPrefabStratage
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public float displayWidth = 640f;
	public float displayHeight = 400f;

	public List<PoolPrefabContentsInfo> contentsInfoList { get; set; } = new List<PoolPrefabContentsInfo>();

	Action<PoolPrefabContentsInfo, object> callbackDataViewInit;
	string prefabPath;
	Rect area;
	Transform scroll;

	/// <summary>
	/// in_dataViewInit fills a row made from the prefab at in_prefabPath with its data.
	/// </summary>
	public void Init(Action<PoolPrefabContentsInfo, object> in_dataViewInit, string in_prefabPath)
	{
		callbackDataViewInit = in_dataViewInit;
		prefabPath = in_prefabPath;
	}

	/// <summary>
	/// Takes the visible area (the cells of the first screen) and the list object that scrolls.
	/// </summary>
	public void SetArea()
	{
		area = new Rect(0f, 0f, displayWidth, displayHeight);
		scroll = transform;
	}

	public bool IsDisplay(PoolPrefabContentsInfo info)
	{
		Vector2 cell = CellPosition(info.index);
		Vector3 offset = scroll != null ? scroll.localPosition : Vector3.zero;
		float x = cell.x + offset.x;
		float y = -cell.y - offset.y;
		return x + cellWidth > area.xMin && x < area.xMax && y + cellHeight > area.yMin && y < area.yMax;
	}

	public void UpdateTranceform(PoolPrefabContentsInfo info)
	{
		Vector2 cell = CellPosition(info.index);
		info.prefabComponent.transform.localPosition = new Vector3(cell.x, cell.y, 0f);
	}

	public void DataViewInit(PoolPrefabContentsInfo info)
	{
		callbackDataViewInit(info, info.data);
	}

	public PrefabBehaviour Instantiate(PoolPrefabContentsInfo info, Transform parent)
	{
		return PrefabBehaviour.Load<PrefabBehaviour>(prefabPath, parent);
	}

	Vector2 CellPosition(int in_index)
	{
		int x = maxPerLine > 0 ? in_index % maxPerLine : in_index;
		int y = maxPerLine > 0 ? in_index / maxPerLine : 0;
		return new Vector2(cellWidth * x, -cellHeight * y);
	}
}
