/*
 * Ranking modal for either the whole panel or a single piece. It takes the ranking type from that
 * data, hands it to the base through the GetRankingType override and titles the point label to
 * match. For a piece, it also shows and stores the user's own rank and points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Event05_RankingController : ReleaseEventRankingController
{
	public const string PREFAB_NAME = "Event05_RankingModal";

	public GameObject objectRewardBanner;

	public GameObject objectMissionText;

	public UITexture textureRewardBanner;

	public UILabel labelMissionText;

	private EventPanelData panelInfo;

	private EventPanelPieceData panelPieceInfo;

	private CreateTourRankButton.RankingType rankingType;

	public void SetActiveTotal(EventInfo myEventInfo, EventTypeInfo.EVENT_TYPE event_type, List<RankingInfo> allRankingList, List<RankingInfo> friendRankingList, EventBannerInfo eventBannerInfo, EventPanelData in_panelInfo, Action callbackGoFriendScene)
	{
		panelInfo = in_panelInfo;
		// rankingType is assigned before SetActive, so any GetRankingType call made during setup
		// already sees it.
		rankingType = panelInfo.GetRankingType();
		SetActive(myEventInfo, event_type, eventBannerInfo, allRankingList, friendRankingList, callbackGoFriendScene);
		SetRankText();
	}

	public void SetActivePanelPiece(EventInfo myEventInfo, EventTypeInfo.EVENT_TYPE event_type, int in_userPieceRank, int in_userPiecePoint, List<RankingInfo> allRankingList, List<RankingInfo> friendRankingList, EventBannerInfo eventBannerInfo, EventPanelPieceData panelPieceInfo, Action callbackGoFriendScene)
	{
		this.panelPieceInfo = panelPieceInfo;
		rankingType = panelPieceInfo.GetRankingType();
		SetActive(myEventInfo, event_type, eventBannerInfo, allRankingList, friendRankingList, callbackGoFriendScene);
		SetRankText();
		// Values are shown only when both are positive; rank 0 with 500 points shows dashes. Both
		// are stored in myRank and myScore either way.
		if (in_userPiecePoint > 0 && in_userPieceRank > 0)
		{
			myRankLabel_Point.text = in_userPiecePoint.ToString();
			myRankLabel_Rank.text = in_userPieceRank.ToString();
		}
		else
		{
			myRankLabel_Point.text = "-----";
			myRankLabel_Rank.text = "-----";
		}
		myRank = in_userPieceRank;
		myScore = in_userPiecePoint;
	}

	protected override CreateTourRankButton.RankingType GetRankingType(EventTypeInfo.EVENT_TYPE eventType)
	{
		return rankingType;
	}

	/// <summary>
	/// Only these four types set a title; any other type leaves the label unchanged.
	/// </summary>
	private void SetRankText()
	{
		if (rankingType == CreateTourRankButton.RankingType.SCORE)
		{
			myRankLabel_PointTitle.text = "累計達成スコア";
		}
		else if (rankingType == CreateTourRankButton.RankingType.POINT)
		{
			myRankLabel_PointTitle.text = "累計達成ポイント";
		}
		else if (rankingType == CreateTourRankButton.RankingType.COUNT)
		{
			myRankLabel_PointTitle.text = "累計達成カウント";
		}
		else if (rankingType == CreateTourRankButton.RankingType.COMBO)
		{
			myRankLabel_PointTitle.text = "累計達成コンボ";
		}
	}

	/// <summary>
	/// The loaded image is shown as the reward banner at its own pixel size.
	/// </summary>
	public override void setImageData(Texture2D img)
	{
		textureRewardBanner.mainTexture = img;
		textureRewardBanner.MakePixelPerfect();
	}
}
