/*
 * One category tab of the room shop or storage: its picture by category (main_ or sub_ and the id),
 * dimmed (main tab) or without its cursor (sub tab) while another tab is chosen; pushing it chooses
 * its category.
 */
using System;
using UnityEngine;

public class RoomModalCategoryTabDataView : PrefabBehaviour
{
	[SerializeField]
	private UISprite img;
	[SerializeField]
	private GameObject objSubCursor;

	private Action<int> callbackOnTab;

	public MstRoomCategoryData mstRoomCategoryData { get; private set; }

	public void SetActive(MstRoomCategoryData in_value, Action<int> in_callback)
	{
		callbackOnTab = in_callback;
		mstRoomCategoryData = in_value;
		img.spriteName = (in_value.mainFlag ? "main_" : "sub_") + in_value.category_id;
		img.MakePixelPerfect();
		ChangeActive(false);
	}

	public void ChangeActive(bool in_activeTab)
	{
		if (mstRoomCategoryData.mainFlag)
		{
			img.color = in_activeTab ? UtilEngine.ConvertColor(255, 255, 255) : UtilEngine.ConvertColor(150, 150, 150);
		}
		else
		{
			objSubCursor.SetActive(in_activeTab);
		}
	}

	public void OnTabBtn()
	{
		callbackOnTab(mstRoomCategoryData.category_id);
	}
}
