/*
 * One item of the room shop (Room/getShopItemList): its price and currency, its sale, how many the
 * user owns of the most allowed, and the conditions (purchase caps) that must be met to buy it.
 */
using System;
using System.Collections.Generic;

public class RoomShopItemData
{
	public int room_shop_item_id { get; private set; }
	public int item_id { get; private set; }
	public int consume_category_id { get; private set; }
	public int consume_item_id { get; private set; }
	public int price { get; private set; }
	public int sale_price { get; private set; }
	public DateTime sale_start { get; private set; }
	public DateTime sale_end { get; private set; }
	public DateTime end_date { get; private set; }
	public bool is_new { get; private set; }
	public bool is_enable { get; private set; }
	public int user_count { get; private set; }
	public int max_count { get; private set; }

	/// <summary>
	/// The conditions to buy the item, as the condition window lists them.
	/// </summary>
	public List<string> cap_list { get; private set; }

	/// <summary>
	/// The user meets every condition.
	/// </summary>
	public bool isAchieved { get; private set; }

	public RoomShopItemData(AppData in_appData)
	{
		room_shop_item_id = (int)in_appData["room_shop_item_id"];
		item_id = (int)in_appData["item_id"];
		consume_category_id = (int)in_appData["consume_category_id"];
		consume_item_id = (int)in_appData["consume_item_id"];
		price = (int)in_appData["price"];
		sale_price = (int)in_appData["sale_price"];
		sale_start = (DateTime)in_appData["sale_start"];
		sale_end = (DateTime)in_appData["sale_end"];
		end_date = (DateTime)in_appData["end_date"];
		is_new = (int)in_appData["is_new"] == 1;
		is_enable = (int)in_appData["is_enable"] == 1;
		user_count = (int)in_appData["user_count"];
		max_count = (int)in_appData["max_count"];
		cap_list = RoomUtil.GetCapList(in_appData);
		isAchieved = (int)in_appData["is_achieved"] == 1;
	}

	public MstRoomItemData mstItem
	{
		get { return RoomDataCache.mst.item[item_id]; }
	}

	/// <summary>
	/// The sale price holds from sale_start until sale_end.
	/// </summary>
	public bool is_sale
	{
		get { return RoomUtility.IsTimeOver(sale_start) && !RoomUtility.IsTimeOver(sale_end); }
	}

	/// <summary>
	/// The item can only be bought when its conditions are met.
	/// </summary>
	public bool isPurchaseCap
	{
		get { return cap_list.Count > 0; }
	}

	/// <summary>
	/// The user owns as many as may be owned.
	/// </summary>
	public bool isPurchaseMax
	{
		get { return user_count >= max_count; }
	}

	public string GetMaxCountStr()
	{
		return max_count.ToString("D3");
	}

	/// <summary>
	/// One more owned after a purchase.
	/// </summary>
	public void AddUserCount()
	{
		user_count++;
	}
}
