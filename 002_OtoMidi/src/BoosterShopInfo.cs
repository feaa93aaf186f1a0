using System.Collections.Generic;

/// <summary>
/// One row of the booster shop master (m_boost_item_shop).
/// </summary>
public class BoosterShopInfo
{
	public int shop_item_id;

	public BoosterShopInfo(Dictionary<string, object> in_data)
	{
		shop_item_id = Utility.changeIntItem(in_data, "shop_item_id");
	}
}
