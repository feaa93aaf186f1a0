/*
 * A room's owner as the room shows them (Room/getRoomData's user_info): name, rank, leader card,
 * likes and friendship, and the room's size with how many items the room and the storage hold.
 */
public class UserRoomInfoData
{
	public long user_id { get; private set; }
	public string nickname { get; private set; }
	public int user_level { get; private set; }
	public int like_count { get; private set; }
	public bool is_friend { get; private set; }
	public CardInfo leader_cardInfo { get; private set; }
	public RoomSize roomSize;
	public int storage_max { get; private set; }
	public int placement_max { get; private set; }

	/// <summary>
	/// The user has liked this room already.
	/// </summary>
	public bool isLike { get; private set; }

	public UserRoomInfoData(AppData in_appData)
	{
		user_id = (long)in_appData["user_id"];
		nickname = (string)in_appData["nickname"];
		user_level = (int)in_appData["user_level"];
		like_count = (int)in_appData["like_count"];
		is_friend = (int)in_appData["is_friend"] == 1;
		isLike = (int)in_appData["is_like"] == 1;
		leader_cardInfo = new CardInfo();
		leader_cardInfo.SetCardInfo(0, in_appData["leader_card"]);
		roomSize.width = (int)in_appData["room_width"];
		roomSize.depth = (int)in_appData["room_depth"];
		roomSize.height = (int)in_appData["room_height"];
		storage_max = (int)in_appData["storage_max"];
		placement_max = (int)in_appData["placement_max"];
	}

	/// <summary>
	/// The user liked the room.
	/// </summary>
	public void ActLike()
	{
		isLike = true;
		like_count++;
	}
}
