/// <summary>
/// A booster of an event's area shop, chosen for the next play.
/// </summary>
public class EventBoosterShopInfo
{
	public int shop_item_id;

	/// <summary>
	/// Reads a booster's shop row: shop_item_id.
	/// </summary>
	public void SetShopData(System.Collections.Generic.Dictionary<string, object> in_data)
	{
		shop_item_id = Utility.changeIntItem(in_data, "shop_item_id");
	}
}
