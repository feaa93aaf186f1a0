using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranking window of an event type: the ranking of all players and, on its other tab, of the
/// user's friends (the friend tab tells a user with no friend to find some); the user's own rank
/// and score; the reward banner of the event, when the event's banner is given.
/// </summary>
public class ReleaseEventRankingController : common_Controller
{
	public const string TEXTURE_NAME_REWARD_BANNER = "ranking_reward.png";

	public RankingPanelController allRankingPanelController;
	public RankingPanelController friendRankingPanelController;
	public UILabel myRankLabel_Rank;
	public UILabel myRankLabel_Point;
	public UILabel myRankLabel_PointTitle;
	public UITexture textureRewardBanner;

	protected int myRank;
	protected int myScore;

	List<RankingInfo> friendRankingList;
	CreateTourRankButton.RankingType rankingType;
	bool isFriendPanelMade;
	Action callbackGoFriendScene;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo, List<RankingInfo> in_allRankingList, List<RankingInfo> in_friendRankingList, Action in_callbackGoFriendScene)
	{
		friendRankingList = in_friendRankingList;
		callbackGoFriendScene = in_callbackGoFriendScene;
		rankingType = GetRankingType(in_eventType);

		RankingInfo user = in_allRankingList.Find(rank => rank.isUser);
		myRank = user != null ? user.rank : 0;
		myScore = user != null ? user.max_score : 0;
		myRankLabel_Rank.text = myRank > 0 ? myRank.ToString() : "-----";
		myRankLabel_Point.text = myScore > 0 ? myScore.ToString() : "-----";

		allRankingPanelController.SetActive(in_allRankingList, ChangePanel, in_allRankingList.Count == 0, rankingType);
		friendRankingPanelController.gameObject.SetActive(false);
		if (in_eventBannerInfo != null)
		{
			getImageData(in_eventBannerInfo.GetFilePath(), TEXTURE_NAME_REWARD_BANNER, in_eventBannerInfo.version_id);
		}
		onModal_Appear();
	}

	protected virtual CreateTourRankButton.RankingType GetRankingType(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		return CreateTourRankButton.RankingType.SCORE;
	}

	public override void setImageData(Texture2D img)
	{
		textureRewardBanner.mainTexture = img;
		textureRewardBanner.MakePixelPerfect();
	}

	/// <summary>
	/// A tab is pushed: the other panel is shown, the friend one made the first time.
	/// </summary>
	void ChangePanel(GameObject in_unActivePanel)
	{
		RankingPanelController next = in_unActivePanel == allRankingPanelController.gameObject ? friendRankingPanelController : allRankingPanelController;
		in_unActivePanel.SetActive(false);
		if (next == friendRankingPanelController && !isFriendPanelMade)
		{
			isFriendPanelMade = true;
			if (friendRankingList.Count == 0)
			{
				InstantiateObjects("Prefabs/1_TourItems/new/", "121_FriendEmptyModal", gameObject).GetComponent<FriendEmptyModal>().SetActive(GoFriendScene);
			}
			next.SetActive(friendRankingList, ChangePanel, friendRankingList.Count == 0, rankingType);
			return;
		}
		next.SetActive();
	}

	void GoFriendScene()
	{
		onModal_Hide();
		callbackGoFriendScene();
	}

	void OnPushClose()
	{
		onModal_Hide();
	}
}
