/// <summary>
/// One line of a ranking: the player's rank and best score, name, level, icon, leader card and
/// whether it is the user's own line; index is its place in the list shown.
/// </summary>
public class RankingInfo
{
	public int rank;
	public int index;
	public int max_score;
	public int user_level;
	public string user_name = string.Empty;
	public string img_name = string.Empty;
	public string facebook_id = string.Empty;
	public bool isUser;
	public CardInfo leaderCard;
}
