/*
 * A room size of the room extension (Room/getShopItemList's extend_item before and after): its
 * floor and height, its price and sale, and the conditions to extend to it. enable is false when
 * the room is already the largest.
 */
using System;
using System.Collections.Generic;

public class RoomExtensionData
{
	public int room_extend_item_id { get; private set; }
	public string name { get; private set; }
	public string description { get; private set; }
	public int width { get; private set; }
	public int depth { get; private set; }
	public int height { get; private set; }
	public int consume_category_id { get; private set; }
	public int consume_item_id { get; private set; }
	public int price { get; private set; }
	public int sale_price { get; private set; }
	public DateTime sale_end { get; private set; }
	public bool enable { get; private set; }
	public List<string> cap_list { get; private set; }

	public RoomExtensionData(AppData in_appData)
	{
		room_extend_item_id = (int)in_appData["room_extend_item_id"];
		name = (string)in_appData["name"];
		description = (string)in_appData["description"];
		width = (int)in_appData["width"];
		depth = (int)in_appData["depth"];
		height = (int)in_appData["height"];
		consume_category_id = (int)in_appData["consume_category_id"];
		consume_item_id = (int)in_appData["consume_item_id"];
		price = (int)in_appData["price"];
		sale_price = (int)in_appData["sale_price"];
		sale_end = (DateTime)in_appData["sale_end"];
		enable = (int)in_appData["enable"] == 1;
		cap_list = RoomUtil.GetCapList(in_appData);
	}

	/// <summary>
	/// The sale price holds until sale_end.
	/// </summary>
	public bool is_sale
	{
		get { return RoomUtil.IsLimitCheck(sale_end.ToString()); }
	}
}
