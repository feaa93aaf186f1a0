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
		item_name = Utility.changeStringItem(in_data, "item_name");
		item_img = Utility.changeStringItem(in_data, "item_img");
	}

	public string item_name = string.Empty;
	public string item_img = string.Empty;

	public enum ITEM_TYPE
	{
		MUSIC_SHEET = 10,
		ROOM_INTERIOR = 18,
		AVATAR_DECORATIONS = 19,
	}

	public MstItemData()
	{
	}
}
