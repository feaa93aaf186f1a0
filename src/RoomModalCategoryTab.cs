/*
 * The category tabs of the room shop and storage: the tabs of one level of the category tree (the
 * top categories first), less those the list's filter (callbackIsDrawItem) does not show. Tabs are
 * copies of tabPrefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomModalCategoryTab : PrefabBehaviour
{
	[SerializeField]
	private RoomModalCategoryTabDataView tabPrefab;
	[SerializeField]
	private Transform tabParent;
	[SerializeField]
	private UIDraggablePanel draggablePanel;

	private Action<int> callbackOnTabButton;
	private Func<RoomDefine.FILTER_INDEX, bool, bool> callbackIsDrawItem;
	private Dictionary<int, RoomModalCategoryTabDataView> modalCategoryTabList = new Dictionary<int, RoomModalCategoryTabDataView>();

	public MstRoomCategoryData selectCategoryData { get; private set; }

	/// <summary>
	/// The tabs are made (tutorial steps wait for it).
	/// </summary>
	public bool isReady { get; private set; }

	public void Init(Action<int> in_callbackOnTabButton, Func<RoomDefine.FILTER_INDEX, bool, bool> in_callbackIsDrawItem)
	{
		callbackOnTabButton = in_callbackOnTabButton;
		callbackIsDrawItem = in_callbackIsDrawItem;
	}

	/// <summary>
	/// Chooses the category with id in_index among the tabs shown (one with sub categories shows
	/// them and chooses the first); -1 goes back to the level above, with the category left
	/// chosen; any other index chooses the first top category.
	/// </summary>
	public void SelectCategory(int in_index)
	{
		MstRoomCategoryData select;
		Dictionary<int, MstRoomCategoryData> level;
		if (in_index == -1 && selectCategoryData != null && selectCategoryData.parent != null)
		{
			select = selectCategoryData.parent;
			level = select.parent == null ? RoomDataCache.mst.category : select.parent.sub;
		}
		else if (modalCategoryTabList.ContainsKey(in_index))
		{
			select = modalCategoryTabList[in_index].mstRoomCategoryData;
			level = select.parent == null ? RoomDataCache.mst.category : select.parent.sub;
			if (select.sub != null)
			{
				level = select.sub;
				select = First(level);
			}
		}
		else
		{
			level = RoomDataCache.mst.category;
			select = First(level);
		}
		if (!ReferenceEquals(level, ShownLevel()))
		{
			CreateTab(level);
		}
		selectCategoryData = select;
		foreach (RoomModalCategoryTabDataView tab in modalCategoryTabList.Values)
		{
			tab.ChangeActive(ReferenceEquals(tab.mstRoomCategoryData, select));
		}
	}

	MstRoomCategoryData First(Dictionary<int, MstRoomCategoryData> in_level)
	{
		foreach (MstRoomCategoryData category in in_level.Values)
		{
			if (callbackIsDrawItem(category.filter_index, category.mainFlag)) return category;
		}
		return null;
	}

	Dictionary<int, MstRoomCategoryData> ShownLevel()
	{
		foreach (RoomModalCategoryTabDataView tab in modalCategoryTabList.Values)
		{
			MstRoomCategoryData parent = tab.mstRoomCategoryData.parent;
			return parent == null ? RoomDataCache.mst.category : parent.sub;
		}
		return null;
	}

	void CreateTab(Dictionary<int, MstRoomCategoryData> in_level)
	{
		isReady = false;
		foreach (RoomModalCategoryTabDataView tab in modalCategoryTabList.Values)
		{
			Destroy(tab.gameObject);
		}
		modalCategoryTabList.Clear();
		foreach (MstRoomCategoryData category in in_level.Values)
		{
			if (!callbackIsDrawItem(category.filter_index, category.mainFlag)) continue;
			RoomModalCategoryTabDataView tab = Instantiate(tabPrefab, tabParent);
			tab.gameObject.SetActive(true);
			tab.SetActive(category, callbackOnTabButton);
			modalCategoryTabList.Add(category.category_id, tab);
		}
		WaitFramePoint(1, () =>
		{
			UIGrid grid = tabParent.GetComponent<UIGrid>();
			if (grid != null) grid.Reposition();
			draggablePanel.ResetPosition();
			isReady = true;
		});
	}

	public Dictionary<int, RoomModalCategoryTabDataView> GetCategoryTab()
	{
		return modalCategoryTabList;
	}

	public UIDraggablePanel GetDraggabelePanel()
	{
		return draggablePanel;
	}
}
