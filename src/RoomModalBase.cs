/*
 * A modal window of the room screens: the price plate (title, currency icon, amount), the storage
 * as a list of the stored items by item id, and OnClose.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomModalBase : ModalController
{
	[SerializeField]
	private UILabel txtPriceTitle;
	[SerializeField]
	private UISprite spPriceIcon;
	[SerializeField]
	private UILabel txtPrice;

	/// <summary>
	/// The stored items, by room item id (see UpDateStorageList).
	/// </summary>
	protected Dictionary<int, List<UserRoomItemData>> storageItemList = new Dictionary<int, List<UserRoomItemData>>();

	/// <summary>
	/// Reads the storage again from the room's items: those not placed.
	/// </summary>
	protected void UpDateStorageList()
	{
		storageItemList = new Dictionary<int, List<UserRoomItemData>>();
		foreach (UserRoomItemData item in RoomDataCache.user.item.Values)
		{
			if (item.isPlaced) continue;
			if (!storageItemList.ContainsKey(item.item_id)) storageItemList.Add(item.item_id, new List<UserRoomItemData>());
			storageItemList[item.item_id].Add(item);
		}
	}

	protected void SetPriceData(int in_consumeCategoryId, int in_consumeItemId, int in_price)
	{
		spPriceIcon.spriteName = RoomUtil.GetSpriteName(in_consumeCategoryId, in_consumeItemId);
		spPriceIcon.MakePixelPerfect();
		txtPrice.text = in_price.ToString("N0");
	}

	protected void SetPriceData(string in_title, int in_consumeCategoryId, int in_consumeItemId, int in_price)
	{
		txtPriceTitle.text = in_title;
		SetPriceData(in_consumeCategoryId, in_consumeItemId, in_price);
	}

	public virtual void OnClose()
	{
		HideModal();
	}
}
