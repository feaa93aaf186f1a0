using System.Collections.Generic;

/// <summary>
/// A player found by the friend search (player/searchUserByNickname, player/searchUserByInviteCode).
/// </summary>
public class FriendInfo
{
	public long id;
	public string friend_name = string.Empty;

	/// <summary>
	/// "yyyy-MM-dd HH:mm:ss", empty when never played.
	/// </summary>
	public string last_play_date = string.Empty;
	public int friend_cnt;
	public int friend_max;

	/// <summary>
	/// The card the player lends as a support; null when none was sent.
	/// </summary>
	public CardInfo leaderCard;

	public void setFriendData(Dictionary<string, object> in_data)
	{
		id = Utility.changeLongItem(in_data, "user_id");
		friend_name = Utility.changeStringItem(in_data, "nickname");
		last_play_date = Utility.changeStringItem(in_data, "last_play_date");
		friend_cnt = Utility.changeIntItem(in_data, "friend_count");
		friend_max = Utility.changeIntItem(in_data, "friend_max");
		Dictionary<string, object> card;
		if (Utility.CheckAndGetDictinaryData(in_data, "leader_card", out card))
		{
			leaderCard = new CardInfo(card);
		}
	}
}
