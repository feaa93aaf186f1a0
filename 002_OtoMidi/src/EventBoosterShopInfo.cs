/// <summary>
/// A booster of an event's area shop, chosen for the next play.
/// </summary>
public class EventBoosterShopInfo
{
	public int shop_item_id;
}
