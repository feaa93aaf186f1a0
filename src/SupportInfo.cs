using System.Collections.Generic;

/// <summary>
/// The player who supports a play: a friend, an NPC or a guest, with the leader card they lend.
/// </summary>
public class SupportInfo
{
	public CardInfo leaderCard;
	public bool isFriend;
	public bool isNpc;

	public int id;
	public string friend_name = string.Empty;
	public string friend_text = string.Empty;

	/// <summary>
	/// Friend points the support gives: 10 from a friend.
	/// </summary>
	public int supportPoint;

	/// <summary>
	/// No support: an empty leader card.
	/// </summary>
	public SupportInfo()
	{
		leaderCard = new CardInfo();
	}

	/// <summary>
	/// A support of TourNew/getTourFriendList; leaderCard stays null when it sent no "leader_card".
	/// </summary>
	public SupportInfo(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "user_id");
		friend_name = Utility.changeStringItem(in_data, "nickname");
		friend_text = Utility.changeStringItem(in_data, "comment");
		supportPoint = Utility.changeIntItem(in_data, "support_point");
		isFriend = Utility.changeIntItem(in_data, "friend_flg") == 1;
		isNpc = Utility.changeIntItem(in_data, "npc_flg") == 1;
		Dictionary<string, object> card;
		if (Utility.CheckAndGetDictinaryData(in_data, "leader_card", out card))
		{
			leaderCard = new CardInfo(card);
		}
	}

	/// <summary>
	/// The player's last play, "yyyy-MM-dd HH:mm:ss".
	/// </summary>
	public string last_play_date = string.Empty;
}
