using System.Collections.Generic;

/// <summary>
/// A gift of an event: its item type, id, count and name, and its card when it is one (item type MUSIC_SHEET).
/// </summary>
public class EventGift
{
	public int itemType;
	public int itemId;
	public int itemCount;
	public string name = string.Empty;
	public GetCardInfo getCardInfo;

	/// <summary>
	/// How many of the item the user holds in all, the kind of bonus the gift is (2: a point reward)
	/// and the points it needs.
	/// </summary>
	public int totalItemCount;
	public int bonusType;
	public int variable;

	public EventGift()
	{
	}

	/// <summary>
	/// An event gift or held item: item_type, item_id, item_count, item_name, total_item_count,
	/// bonus_type and variable.
	/// </summary>
	public EventGift(Dictionary<string, object> in_data)
	{
		itemType = Utility.changeIntItem(in_data, "item_type");
		itemId = Utility.changeIntItem(in_data, "item_id");
		itemCount = Utility.changeIntItem(in_data, "item_count");
		name = Utility.changeStringItem(in_data, "item_name");
		totalItemCount = Utility.changeIntItem(in_data, "total_item_count");
		bonusType = Utility.changeIntItem(in_data, "bonus_type");
		variable = Utility.changeIntItem(in_data, "variable");
	}
}
