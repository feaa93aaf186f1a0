/// <summary>
/// Holds a like-action reward that the constructor reads once from AppData. reward_flg is true only
/// when the stored value is exactly 1, and every field is read-only after construction.
/// </summary>
public class RoomActLikeReward
{
	public bool reward_flg { get; private set;}
	public int category_id { get; private set; }
	public int item_id { get; private set; }
	public int item_count { get; private set; }
	public string message { get; private set; }
	public string sub_message { get; private set;}

	public RoomActLikeReward( AppData in_appdata)
	{
		reward_flg = (int)in_appdata["reward_flg"] == 1;
		category_id = (int)in_appdata["category_id"];
		item_id = (int)in_appdata["item_id"];
		item_count = (int)in_appdata["item_count"];
		message = (string)in_appdata["message"];
		sub_message = (string)in_appdata["sub_message"];
	}
}
