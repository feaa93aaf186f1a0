/*
 * The furniture of the shown room: made from the furniture prefab of each placed item (floor,
 * border, border with overlays) when the room is shown, put in to be placed (Entry), taken away,
 * all taken into the storage at once, and put in drawing order (back to front, low to high).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomFurnitureManager : common_Controller
{
	/// <summary>
	/// Shown while the furniture moved may not stand where it is.
	/// </summary>
	public GameObject ngIcon;

	[SerializeField]
	private RoomFurnitureBase floorPrefab;
	[SerializeField]
	private RoomFurnitureBase borderPrefab;
	[SerializeField]
	private RoomFurnitureBase borderOverlayPrefab;

	private RoomContext context;
	private List<RoomFurnitureBase> furnitures = new List<RoomFurnitureBase>();

	/// <summary>
	/// Shows the placed items of the room.
	/// </summary>
	public void SetFurnitures(RoomContext in_context)
	{
		context = in_context;
		foreach (RoomFurnitureBase furniture in furnitures)
		{
			Destroy(furniture.gameObject);
		}
		furnitures.Clear();
		foreach (UserRoomItemData item in RoomDataCache.user.item.Values)
		{
			if (item.isPlaced) Create(item);
		}
		UpdateDrawOrder();
	}

	RoomFurnitureBase Create(UserRoomItemData in_itemData)
	{
		MstRoomItemData mst = in_itemData.mstItem;
		RoomFurnitureBase prefab = mst.content_type != RoomDefine.CONTENT_TYPE.FURNITURE_BORDER ? floorPrefab : mst.is_overlay ? borderOverlayPrefab : borderPrefab;
		RoomFurnitureBase furniture = Instantiate(prefab, transform);
		furniture.gameObject.SetActive(true);
		furniture.SetItemData(in_itemData);
		furniture.Prepare(context);
		furniture.Create();
		furnitures.Add(furniture);
		return furniture;
	}

	/// <summary>
	/// Puts the item in to be placed; in_callback is told whether it was placed.
	/// </summary>
	public RoomFurnitureBase Entry(UserRoomItemData in_itemData, Action<bool> in_callback)
	{
		RoomFurnitureBase furniture = Create(in_itemData);
		furniture.StartEntry(in_callback);
		return furniture;
	}

	public void Remove(RoomFurnitureBase in_furniture)
	{
		in_furniture.LinkToGrid(false);
		furnitures.Remove(in_furniture);
		Destroy(in_furniture.gameObject);
	}

	/// <summary>
	/// The room holds as many placed items as it may: no more can be put in.
	/// </summary>
	public bool IsItemPlacementLimit(RoomFurnitureBase in_furniture)
	{
		if (!in_furniture.isStateEntry)
		{
			return false;
		}
		int placed = 0;
		foreach (RoomFurnitureBase furniture in furnitures)
		{
			if (furniture != in_furniture) placed++;
		}
		return placed >= RoomDataCache.user.GetUserData(context.ownerUserId).placement_max;
	}

	/// <summary>
	/// Takes all placed furniture into the storage, once the user says yes.
	/// </summary>
	public void StartMultipleStorage()
	{
		popOKCancelWindow("お部屋に配置している家具をすべて倉庫にしまいます。\nよろしいですか？", StoreAll);
	}

	void StoreAll()
	{
		List<string> ids = new List<string>();
		foreach (RoomFurnitureBase furniture in furnitures)
		{
			ids.Add(furniture.itemData.user_room_item_id.ToString());
		}
		context.roomConnect.StoreItems(string.Join(",", ids), (appdata, status) =>
		{
			foreach (RoomFurnitureBase furniture in furnitures.ToArray())
			{
				furniture.itemData.Store();
				Remove(furniture);
			}
			context.UpDataStorageCountAll();
		});
	}

	/// <summary>
	/// Draws the furniture further back first, and of two on the same cells the lower first.
	/// </summary>
	public void UpdateDrawOrder()
	{
		List<RoomFurnitureBase> sorted = new List<RoomFurnitureBase>(furnitures);
		sorted.Sort((a, b) =>
		{
			int back = (b.cell.x + b.cell.z).CompareTo(a.cell.x + a.cell.z);
			return back != 0 ? back : a.cell.y.CompareTo(b.cell.y);
		});
		int order = 0;
		foreach (RoomFurnitureBase furniture in sorted)
		{
			furniture.SetDrawOrder(order);
			order += furniture.drawOrderRange;
		}
	}
}
