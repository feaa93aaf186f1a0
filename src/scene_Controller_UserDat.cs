/*
 * Reads the user's data from server answers into UserData.
 */
using System.Collections.Generic;

public class scene_Controller_UserDat : common_Controller
{
	/// <summary>
	/// Replaces the user's items with an item/getItem answer: each row has item_id, item_count and
	/// its "master" (item_name).
	/// </summary>
	public void set_Item_Info(List<object> in_items)
	{
		List<ItemInfo> items = new List<ItemInfo>();
		foreach (object row in in_items)
		{
			Dictionary<string, object> item = row as Dictionary<string, object>;
			Dictionary<string, object> master = item.ContainsKey("master") ? item["master"] as Dictionary<string, object> : item;
			ItemInfo info = setItem_One(master);
			info.id = Utility.changeIntItem(item, "item_id", info.id);
			info.item_cnt = Utility.changeIntItem(item, "item_count");
			items.Add(info);
		}
		UserData.itemList = items.ToArray();
	}

	/// <summary>
	/// An item of the item master (item_id, item_name).
	/// </summary>
	public ItemInfo setItem_One(Dictionary<string, object> in_master)
	{
		ItemInfo info = new ItemInfo();
		info.id = Utility.changeIntItem(in_master, "item_id");
		info.name = Utility.changeStringItem(in_master, "item_name");
		info.SetMaster(in_master);
		return info;
	}
}
