/*
 * A room item the user owns (Room/getRoomData's item_list): placed in the room at floor cell
 * (x, z) facing direction, or kept in the storage. A grouped item is one part (subItemId) of a set
 * that stands as one.
 */
public class UserRoomItemData
{
	public int user_room_item_id { get; private set; }
	public int item_id { get; private set; }
	public int subItemId { get; private set; }
	public int x { get; private set; }
	public int z { get; private set; }
	public int direction { get; private set; }
	public bool isPlaced { get; private set; }

	public UserRoomItemData(AppData in_appData)
	{
		user_room_item_id = (int)in_appData["user_room_item_id"];
		item_id = (int)in_appData["room_item_id"];
		subItemId = (int)in_appData["sub_item_id"];
		x = (int)in_appData["x"];
		z = (int)in_appData["z"];
		direction = (int)in_appData["direction"];
		isPlaced = (int)in_appData["is_placed"] == 1;
	}

	/// <summary>
	/// An item not owned yet, put into the room to see it before it is bought.
	/// </summary>
	public UserRoomItemData(int in_itemId)
	{
		item_id = in_itemId;
	}

	public MstRoomItemData mstItem
	{
		get { return RoomDataCache.mst.item[item_id]; }
	}

	public bool isGrouped
	{
		get { return subItemId != 0; }
	}

	/// <summary>
	/// Placed at floor cell (in_x, in_z) facing in_direction.
	/// </summary>
	public void SetPlacement(int in_x, int in_z, int in_direction)
	{
		x = in_x;
		z = in_z;
		direction = in_direction;
		isPlaced = true;
	}

	/// <summary>
	/// Taken out of the room into the storage.
	/// </summary>
	public void Store()
	{
		isPlaced = false;
	}
}
