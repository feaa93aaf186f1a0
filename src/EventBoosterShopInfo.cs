using System.Collections.Generic;

/// <summary>
/// A booster of an event's area shop ("shop_data" of "event_booster_item"): the event type it is
/// sold for and its kind; chosen for the next play.
/// </summary>
public class EventBoosterShopInfo
{
	public int shop_item_id;
	public int event_type;
	public EventBoosterInfo.BoosterType booster_type;

	public void SetShopData(Dictionary<string, object> in_data)
	{
		shop_item_id = Utility.changeIntItem(in_data, "shop_item_id");
		event_type = Utility.changeIntItem(in_data, "event_type");
		booster_type = (EventBoosterInfo.BoosterType)Utility.changeIntItem(in_data, "booster_type");
	}
}
