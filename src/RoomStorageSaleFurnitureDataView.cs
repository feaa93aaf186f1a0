/*
 * A list entry for furniture that can be sold. Init stores the item and two callbacks and shows
 * the item name. The info button and the set button each pass the stored item to their callback.
 */
using System;
using UnityEngine;

public class RoomStorageSaleFurnitureDataView : PrefabBehaviour
{
	public UILabel txtItemName;
	public UITexture imgItem;

	public GameObject objSelectMark;

	private MstRoomItemData itemData;
	private Action<MstRoomItemData> callbackSaleFurnitureSelect;
	private Action<MstRoomItemData> callbackItemInfo;

	public void SetActive()
	{
		
	}

	private void OnInfoBtn()
	{
		// Both callbacks come only from Init, so Init must run before either button can be used.
		callbackItemInfo(itemData);
	}

	private void OnFurnitureSetBtn()
	{
		callbackSaleFurnitureSelect(itemData);
		// Each press calls the select callback and flips the mark, so a second press clears the
		// mark but still reports the item again.
		objSelectMark.SetActive(!objSelectMark.activeSelf);
	}

	public void Init(MstRoomItemData itemData, Action<MstRoomItemData> callbackSaleFurnitureSelect, Action<MstRoomItemData> callbackItemInfo)
	{
		this.itemData = itemData;
		SetData(itemData);
		this.callbackSaleFurnitureSelect = callbackSaleFurnitureSelect;
		this.callbackItemInfo = callbackItemInfo;
	}

	private void SetData(MstRoomItemData itemData)
	{
		txtItemName.text = itemData.name;
	}
		
}
