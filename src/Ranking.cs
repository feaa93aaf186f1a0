using System;
using System.Collections.Generic;

/// <summary>
/// The ranking window of an event's stage (Event/rankingStageData): the players' and the friends'
/// rankings of the stage, by score (a high score stage) or by points (a music stage).
/// </summary>
public class Ranking : ReleaseEventRankingController
{
	public enum RANKING_STAGE_TYPE
	{
		EVENT_MUSIC,
		EVENT_SCORE,
	}

	public GetEventRanking getEventRanking;

	EventInfo eventInfo;
	EventTypeInfo.EVENT_TYPE eventType;
	EventBannerInfo eventBannerInfo;
	Action callbackGoFriendScene;
	RANKING_STAGE_TYPE stageType;

	public void SetActive(ReleaseEventStageInfo in_stageInfo, EventInfo in_eventInfo, Action in_callbackGoFriendScene, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo, RANKING_STAGE_TYPE in_stageType)
	{
		eventInfo = in_eventInfo;
		eventType = in_eventType;
		eventBannerInfo = in_eventBannerInfo;
		callbackGoFriendScene = in_callbackGoFriendScene;
		stageType = in_stageType;
		getEventRanking.GetEventStageRanking(in_eventInfo.event_id, in_stageInfo.id, OnGetRankingEnd, null);
	}

	void OnGetRankingEnd(int in_userRank, int in_userScore, List<RankingInfo> in_allRankingList, List<RankingInfo> in_friendRankingList)
	{
		SetActive(eventInfo, eventType, eventBannerInfo, in_allRankingList, in_friendRankingList, callbackGoFriendScene);
	}

	protected override CreateTourRankButton.RankingType GetRankingType(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		return stageType == RANKING_STAGE_TYPE.EVENT_MUSIC ? CreateTourRankButton.RankingType.POINT : CreateTourRankButton.RankingType.SCORE;
	}
}
