/*
 * An item of an avatar shop listing: the item, its price and currency, its offer and sale dates,
 * whether it is new, and the conditions to buy it.
 */
using System;
using System.Collections.Generic;

public class AvatarEditItemShopDataBase
{
	public int item_id { get; protected set; }
	public string name { get; protected set; }
	public int consume_category_id { get; protected set; }
	public int consume_item_id { get; protected set; }
	public int price { get; protected set; }
	public int sale_price { get; protected set; }
	public DateTime start_date { get; protected set; }
	public DateTime end_date { get; protected set; }
	public DateTime sale_start { get; protected set; }
	public DateTime sale_end { get; protected set; }
	public bool is_new { get; protected set; }

	/// <summary>
	/// The ids of the conditions to buy it, and their texts.
	/// </summary>
	public string purchase_cap_ids { get; protected set; }
	public List<string> cap_list { get; private set; }

	public MstAvatarItemData mstItem
	{
		get { return AvatarEditDataCache.mst.item[item_id]; }
	}

	/// <summary>
	/// The sale price holds from sale_start until sale_end.
	/// </summary>
	public bool is_sale
	{
		get { return RoomUtility.IsTimeOver(sale_start) && !RoomUtility.IsTimeOver(sale_end); }
	}

	protected void SetCapList(AppData in_appData)
	{
		cap_list = RoomUtil.GetCapList(in_appData);
	}
}
