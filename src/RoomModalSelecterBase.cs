/*
 * The room's item selecter: opens the shop or the storage window, and carries out what is chosen
 * there: an item put into the room to be placed (bought from the shop or taken from the storage),
 * a purchase after the purchase checks (currency, storage room), a sale from the storage (with a
 * second confirmation for a limited item), and the windows that tell of the results.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomModalSelecterBase : common_Controller
{
	public enum SELECT_TYPE
	{
		SHOP,
		STORAGE,
	}

	const string PREFAB_SHOP_MODAL = "Prefabs/Room/Modal/Shop/RoomShopItemModal";
	const string PREFAB_STORAGE_MODAL = "Prefabs/Room/Modal/Storage/RoomStorageItemModal";

	private RoomContext context;

	// the shop or storage window open
	private RoomModalBaseWithTab openModal;

	// the item being placed, while it is
	private RoomFurnitureBase entryFurniture;

	private RoomShopItemData purchaseItem;
	private bool purchaseToStorage;

	public void SetActive(RoomContext in_context, SELECT_TYPE in_selectType)
	{
		context = in_context;
		if (in_selectType == SELECT_TYPE.SHOP)
		{
			openModal = PrefabBehaviour.Load<RoomShopItemModal>(PREFAB_SHOP_MODAL, context.modalParent);
			openModal.SetActive(context, in_selectType, RoomDefine.CATEGORY_ID.NONE, 0);
		}
		else
		{
			openModal = PrefabBehaviour.Load<RoomStorageItemModal>(PREFAB_STORAGE_MODAL, context.modalParent);
			openModal.SetActive(context, in_selectType, RoomDefine.CATEGORY_ID.NONE);
		}
	}

	/// <summary>
	/// Closes the open shop or storage window.
	/// </summary>
	public void OnClose()
	{
		if (openModal != null)
		{
			openModal.OnCloseWindow();
		}
	}

	// the shop item chosen and its tab: nothing here needs them
	public void SetSelectData(RoomShopItemData in_itemData, MstRoomCategoryData in_selectCategoryTab)
	{
	}

	/// <summary>
	/// Whether the item can be bought: enough of its currency at its price now, and room in the
	/// storage when it goes there.
	/// </summary>
	public RoomDefine.PURCHASE_STATUS isPurchaseCheck(RoomShopItemData in_itemData, bool in_isStorage)
	{
		int price = in_itemData.is_sale ? in_itemData.sale_price : in_itemData.price;
		if (in_itemData.consume_category_id == (int)UserData.CONSUME.STONE && UserData.medal < price)
		{
			return RoomDefine.PURCHASE_STATUS.NO_STONE;
		}
		if (in_itemData.consume_category_id == (int)UserData.CONSUME.COIN && UserData.soundoll < price)
		{
			return RoomDefine.PURCHASE_STATUS.NO_COIN;
		}
		if (in_isStorage && context.storageCount >= RoomDataCache.user.GetUserData(context.ownerUserId).storage_max)
		{
			return RoomDefine.PURCHASE_STATUS.NO_STORAGE;
		}
		return RoomDefine.PURCHASE_STATUS.PERMIT;
	}

	/// <summary>
	/// Tells that there is not enough of the currency in_consumeId; stones can be bought from there.
	/// </summary>
	public void ShortPurchaseError(int in_consumeId)
	{
		ShortPurchaseErrorModal modal = PrefabBehaviour.Load<ShortPurchaseErrorModal>("Prefabs/Room/Modal/Error/ShortPurchaseErrorModal", context.modalParent);
		modal.SetActive(in_consumeId, OnPushBuy, null);
	}

	void OnPushBuy()
	{
		GameObject obj = InstantiateObjects("Prefabs/C_CommonItems/modal/", "31_MagicStone", context.modalParent.gameObject);
		obj.GetComponent<StoneModal>().SetActive(null);
	}

	public void FullStorage()
	{
		popOKWindow("倉庫がいっぱいです。\n家具を売却するか、お部屋に配置してください。", null, "倉庫");
	}

	/// <summary>
	/// Puts the shop item into the room to be placed; once placed, it is bought there.
	/// </summary>
	public void SetShopFurnitureEntry(RoomShopItemData in_itemData)
	{
		entryFurniture = context.furnitureManager.Entry(new UserRoomItemData(in_itemData.item_id), decided =>
		{
			if (decided)
			{
				RoomShopPurchaseConfirmModal confirm = PrefabBehaviour.Load<RoomShopPurchaseConfirmModal>("Prefabs/Room/Modal/Shop/RoomShopPurchaseConfirmModal", context.modalParent);
				confirm.SetActive(context, in_itemData, false, OnPurchaseBtn, null);
			}
			else
			{
				EndEntry();
			}
		});
	}

	/// <summary>
	/// Puts a stored item into the room to be placed.
	/// </summary>
	public void SetStorageFurnitureEntry(UserRoomItemData in_itemData)
	{
		if (openModal != null)
		{
			openModal.SetVisible(false);
		}
		entryFurniture = context.furnitureManager.Entry(in_itemData, decided =>
		{
			if (!decided)
			{
				EndEntry();
				return;
			}
			RoomAxis cell = entryFurniture.cell;
			int direction = entryFurniture.direction;
			context.roomConnect.PutItem(in_itemData.user_room_item_id, cell.x, cell.z, direction, (appdata, status) =>
			{
				in_itemData.SetPlacement(cell.x, cell.z, direction);
				entryFurniture = null;
				context.UpDataStorageCountAll();
				if (openModal != null)
				{
					openModal.SetVisible(true);
				}
			});
		});
	}

	// an item put in to be placed was not placed
	void EndEntry()
	{
		if (entryFurniture != null)
		{
			context.furnitureManager.Remove(entryFurniture);
			entryFurniture = null;
		}
		if (openModal != null)
		{
			openModal.SetVisible(true);
		}
	}

	/// <summary>
	/// Buys the item: into the storage, or where it was placed.
	/// </summary>
	public void OnPurchaseBtn(bool in_isStorage, RoomShopItemData in_itemData)
	{
		purchaseItem = in_itemData;
		purchaseToStorage = in_isStorage;
		RoomAxis cell = entryFurniture != null ? entryFurniture.cell : default(RoomAxis);
		int direction = entryFurniture != null ? entryFurniture.direction : 0;
		context.roomConnect.PurchaseItem(in_itemData.room_shop_item_id, in_isStorage, cell.x, cell.z, direction, PurchaseSuccessedCallBack);
	}

	void PurchaseSuccessedCallBack(AppData appdata, int status)
	{
		UserData.soundoll = (int)appdata["user"]["soundoll"];
		UserData.medal = (int)appdata["user"]["medal"];
		UserRoomItemData bought = new UserRoomItemData(appdata["item"]);
		RoomDataCache.user.item.Add(bought.user_room_item_id, bought);
		if (RoomDataCache.user.count.ContainsKey(bought.item_id))
		{
			RoomDataCache.user.count[bought.item_id].AddCouint(1);
		}
		else
		{
			RoomDataCache.user.count.Add(bought.item_id, new UserAvatarItemCountData(bought.item_id.ToString(), 1));
		}
		purchaseItem.AddUserCount();
		if (entryFurniture != null)
		{
			entryFurniture.SetItemData(bought);
			entryFurniture = null;
		}
		context.UpDataStorageCountAll();

		RoomShopResultModal result = PrefabBehaviour.Load<RoomShopResultModal>("Prefabs/Room/Modal/Shop/RoomShopResultModal", context.modalParent);
		result.SetActive(context, purchaseItem, purchaseToStorage, OnPurchaseResultClose);
	}

	void OnPurchaseResultClose(bool in_close)
	{
		if (openModal != null)
		{
			openModal.SetVisible(true);
		}
		context.tutorial.DecideRoomItem();
	}

	/// <summary>
	/// Sells a stored item: how many, then (for a limited item) once more, then the sale.
	/// </summary>
	public void OpenSaleFurnitureSelect(UserRoomItemData in_itemData)
	{
		RoomStorageConfirmSaleModal modal = PrefabBehaviour.Load<RoomStorageConfirmSaleModal>("Prefabs/Room/Modal/Storage/RoomStorageConfirmSaleModal", context.modalParent);
		modal.SetActive(context, in_itemData, count => SellFurniture(in_itemData.mstItem, count));
	}

	/// <summary>
	/// Sells in_sellCount stored items of in_itemData, asking once more for a limited item.
	/// </summary>
	public void SellFurniture(MstRoomItemData in_itemData, int in_sellCount)
	{
		if (!in_itemData.is_rare)
		{
			Sell(in_itemData, in_sellCount);
			return;
		}
		RoomStorageConfirmSaleRareModal modal = PrefabBehaviour.Load<RoomStorageConfirmSaleRareModal>("Prefabs/Room/Modal/Storage/RoomStorageConfirmSaleRareModal", context.modalParent);
		modal.SetActive(in_itemData, in_sellCount, () => Sell(in_itemData, in_sellCount), null);
	}

	void Sell(MstRoomItemData in_itemData, int in_sellCount)
	{
		List<string> ids = new List<string>();
		foreach (UserRoomItemData item in RoomDataCache.user.item.Values)
		{
			if (ids.Count < in_sellCount && !item.isPlaced && item.item_id == in_itemData.room_item_id) ids.Add(item.user_room_item_id.ToString());
		}
		context.roomConnect.SellItem(string.Join(",", ids), (appdata, status) =>
		{
			UserData.soundoll = (int)appdata["user"]["soundoll"];
			foreach (string id in ids) RoomDataCache.user.item.Remove(int.Parse(id));
			RoomDataCache.user.count[in_itemData.room_item_id].AddCouint(-ids.Count);
			context.UpDataStorageCountAll();
			RoomStorageResultSaleModal result = PrefabBehaviour.Load<RoomStorageResultSaleModal>("Prefabs/Room/Modal/Storage/RoomStorageResultSaleModal", context.modalParent);
			result.SetActive(context, in_itemData, ids.Count, null);
		});
	}
}
