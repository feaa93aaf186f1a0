using System;
using UnityEngine;

/// <summary>
/// A line of a tour ranking: rank, player, level and score in the line's colour, and the leader
/// card's picture; the given action runs once the picture is in (or at once without one).
/// </summary>
public class CreateTourRankButton : common_Controller
{
	public enum RankingType
	{
		SCORE,
		POINT,
		COUNT,
		COMBO,
	}

	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel scoreLabel;
	public UITexture leaderTexture;

	RankingInfo myRankingInfo;
	Action callbackImageEnd;

	public void SetActive(RankingInfo in_rank, Color in_color, Action in_imageEnd, RankingType in_type)
	{
		myRankingInfo = in_rank;
		callbackImageEnd = in_imageEnd;
		rankLabel.text = in_rank.index.ToString();
		nameLabel.text = in_rank.user_name;
		levelLabel.text = "Lv." + in_rank.user_level;
		scoreLabel.text = in_rank.max_score.ToString();
		foreach (UILabel label in new[] { rankLabel, nameLabel, levelLabel, scoreLabel }) label.color = in_color;
		if (in_rank.leaderCard != null && in_rank.leaderCard.isSet)
		{
			getImageData("Images/Card/", "card_" + in_rank.leaderCard.card_id + ".png");
			return;
		}
		ImageEnd();
	}

	public RankingInfo GetMyRankingInfo()
	{
		return myRankingInfo;
	}

	public override void setImageData(Texture2D img)
	{
		leaderTexture.mainTexture = img;
		ImageEnd();
	}

	void ImageEnd()
	{
		if (callbackImageEnd != null) callbackImageEnd();
	}
}
