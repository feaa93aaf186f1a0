using System.Collections.Generic;

/// <summary>
/// One row of the booster shop master (m_boost_item_shop); the master keeps its rows by id, and no
/// caller reads a row's columns.
/// </summary>
public class BoosterShopInfo
{
	public BoosterShopInfo(Dictionary<string, object> in_data)
	{
	}
}
