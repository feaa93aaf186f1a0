using System.Collections.Generic;

/// <summary>
/// One row of the room item master (m_room_item).
/// </summary>
public class MstRoomItemData
{
	public int room_item_id;

	public MstRoomItemData(Dictionary<string, object> in_data)
	{
		room_item_id = Utility.changeIntItem(in_data, "room_item_id");
	}
}
