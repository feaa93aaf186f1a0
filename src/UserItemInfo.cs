using System.Collections.Generic;

/// <summary>
/// An event item the user holds (the candy of the Halloween gacha …): how many in all.
/// </summary>
public class UserItemInfo
{
	public int item_id;
	public int total_item_count;

	public UserItemInfo(Dictionary<string, object> in_data)
	{
		item_id = Utility.changeIntItem(in_data, "item_id");
		total_item_count = Utility.changeIntItem(in_data, "total_item_count");
	}
}
