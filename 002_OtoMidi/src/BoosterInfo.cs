using System.Collections.Generic;

/// <summary>
/// One row of the booster item master (m_boost_item).
/// </summary>
public class BoosterInfo
{
	public int boost_item_id;

	public BoosterInfo(Dictionary<string, object> in_data)
	{
		boost_item_id = Utility.changeIntItem(in_data, "boost_item_id");
	}
}
