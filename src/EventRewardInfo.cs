using System.Collections.Generic;

/// <summary>
/// A reward of an event type: the rank (ranking reward) or the points (point reward) it is given
/// for, and the item.
/// </summary>
public class EventRewardInfo
{
	public int baseNum;
	public int item_type;
	public int item_id;
	public int item_count;
	public string item_name = string.Empty;

	public EventRewardInfo(Dictionary<string, object> in_data)
	{
		baseNum = Utility.changeIntItem(in_data, "base_num");
		item_type = Utility.changeIntItem(in_data, "item_type");
		item_id = Utility.changeIntItem(in_data, "item_id");
		item_count = Utility.changeIntItem(in_data, "item_count");
		item_name = Utility.changeStringItem(in_data, "item_name");
	}
}
