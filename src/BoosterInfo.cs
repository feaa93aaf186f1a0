using System.Collections.Generic;

/// <summary>
/// One row of the booster item master (m_boost_item); the master keeps its rows by id, and no
/// caller reads a row's columns.
/// </summary>
public class BoosterInfo
{
	public BoosterInfo(Dictionary<string, object> in_data)
	{
	}
}
