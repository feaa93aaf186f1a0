using System.Collections.Generic;

/// <summary>
/// One row of the item master (m_item): items are grouped by type, then keyed by id.
/// </summary>
public class MstItemData
{
	public int item_type;
	public int item_id;

	public MstItemData(Dictionary<string, object> in_data)
	{
		item_type = Utility.changeIntItem(in_data, "item_type");
		item_id = Utility.changeIntItem(in_data, "item_id");
	}
}
