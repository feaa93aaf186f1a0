using System.Collections.Generic;

/// <summary>
/// A booster of an event's shop that the user holds.
/// </summary>
public class EventBoosterUserInfo
{
	public int shop_item_id;

	/// <summary>
	/// The user's row of the booster of in_shopItemId.
	/// </summary>
	public void SetUserData(Dictionary<string, object> in_data, int in_shopItemId)
	{
		shop_item_id = in_shopItemId;
	}
}
