/// <summary>
/// A line of a stage ranking: rank, player and best score; the user's own line is marked, a
/// Facebook ranking's line shows the Facebook mark, and lines take turns in two colours.
/// </summary>
public class quest_MakeRankingItem : common_Controller
{
	const int ACTIVE_FACEBOOK_RANK = 3;

	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UnityEngine.GameObject userMark;
	public UnityEngine.GameObject facebookMark;
	public UISprite bgSprite;
	public UnityEngine.Color itemColor = UnityEngine.Color.white;
	public UnityEngine.Color itemColorOther = UnityEngine.Color.gray;

	public void setActive(RankingInfo in_rank, int in_activeItem)
	{
		name += in_rank.rank.ToString().PadLeft(6, '0');
		rankLabel.text = in_rank.rank.ToString();
		nameLabel.text = in_rank.user_name;
		scoreLabel.text = in_rank.max_score.ToString();
		userMark.SetActive(in_rank.isUser);
		facebookMark.SetActive(in_activeItem == ACTIVE_FACEBOOK_RANK);
	}

	public void setItemColor(bool in_isOther)
	{
		bgSprite.color = in_isOther ? itemColorOther : itemColor;
	}
}
