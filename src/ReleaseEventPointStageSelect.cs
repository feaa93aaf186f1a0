/*
 * Stage-select page for a point event. SetActive lets the base class set up and writes the
 * player's rank and point total. The buttons open the reward modal on its ranking or point tab, or
 * fetch total rankings through a temporary GetEventRanking object that the callback destroys
 * before it opens the ranking modal. SetNextRewardPointText finds the next point reward above the
 * player's total and shows its icon, name, count and the points still needed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ReleaseEventPointStageSelect : ReleaseEventStageSelect
{
	public UILabel labelUserRank;
	public UILabel labelUserScore;

	public ItemIcon rewardItemIcon;

	public GameObject rewardItemCountTitleLabel;

	public UILabel rewardItemNameLabel;

	public UILabel rewardItemCountLabel;

	public UILabel nextRewardPointLabel;

	//一時的にランキング情報を，ポップアップを開きたいだけのために取得する時に使用する
	GameObject getEventRankingObj;

	public override void SetActive (PageSequencerBase in_pageSequencer)
	{
		base.SetActive (in_pageSequencer);

		//順位と点数のセット
		SetRankingText ();
	}

	private void SetRankingText ()
	{
		EventTypeInfo eventTypeInfo = sequencer.eventTypeInfo;

		if (eventTypeInfo.user_rank <= 0 || eventTypeInfo.user_score <= 0) {
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
		} else {
			labelUserRank.text = eventTypeInfo.user_rank.ToString ();
			labelUserScore.text = eventTypeInfo.user_score.ToString ();
		}
	}

	/// <summary>
	/// Walks pointRewardList in order, treating each baseNum as a threshold, and picks the entry
	/// after the bracket that holds the current score; the first entry stays selected if no bracket
	/// matches. Example: thresholds 100, 300 and 600 with a score of 350 match 300 ≤ 350 &lt; 600,
	/// so the 600 reward is shown.
	/// </summary>
	private void SetNextRewardPointText ()
	{
		int nextItemPoint = 0;
		int smallItemPoint = Int32.MaxValue;
		int currentUserScore = eventTypeInfo.user_score;
		List<EventRewardInfo> pointRewardList = eventTypeInfo.pointRewardList;
		// An empty list returns before any label changes.
		if (pointRewardList.Count == 0) {
			return;
		}
		EventRewardInfo nextReward = pointRewardList [0];
		for (int i = 0; i < pointRewardList.Count; i++) {
			if (smallItemPoint > pointRewardList [i].baseNum) {
				smallItemPoint = pointRewardList [i].baseNum;
			}
			// The last entry has no upper neighbour, so the loop stops before reading past the
			// end.
			if (i + 1 >= pointRewardList.Count) {
				break;
			}
			if (pointRewardList [i].baseNum <= currentUserScore &&
			    currentUserScore < pointRewardList [i + 1].baseNum) {
				nextItemPoint = pointRewardList [i + 1].baseNum;
				nextReward = pointRewardList [i + 1];
				break;
			}
		}
		if (nextReward != null) {
			rewardItemIcon.SetActive (
				nextReward.item_type,
				nextReward.item_id,
				nextReward.item_id,
				nextReward.item_name);
		}

		bool isMoneyType = false;
		// The count title shows only for the money item category.
		isMoneyType = (nextReward.item_type == (int)Album.ITEM_CATEGORY.MONEY);
		rewardItemCountTitleLabel.SetActive (isMoneyType);

		rewardItemNameLabel.text = nextReward.item_name;
		rewardItemCountLabel.text = nextReward.item_count.ToString ();
		
		// The remaining points come from next_reward_point on the event info, not from the
		// threshold found above; [FF0000] and [333333] are NGUI colour codes around the number.
		nextRewardPointLabel.text = string.Format ("あと[FF0000]{0}[333333]pt獲得で報酬ゲット！",
		                                           eventTypeInfo.next_reward_point);
	}

	private void OnPushRankingRewardButton ()
	{
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardPanelModal", gameObject);
		ReleaseEventRewardModalController modal = prefab.GetComponent<ReleaseEventRewardModalController> ();
		modal.SetActive ((int)ReleaseEventRewardModalController.RewardTabType.RANKING, eventInfo, eventBannerInfo.version_id);
	}

	private void OnPushPointDetailButton ()
	{
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardPanelModal", gameObject);
		ReleaseEventRewardModalController modal = prefab.GetComponent<ReleaseEventRewardModalController> ();
		modal.SetActive ((int)ReleaseEventRewardModalController.RewardTabType.POINT, eventInfo, eventBannerInfo.version_id);
	}

	//順位表を押したとき
	private void OnPushTotalPointRankingButton ()
	{
		getEventRankingObj = new GameObject ();
		GetEventRanking rankingScript = getEventRankingObj.AddComponent<GetEventRanking> ();
		rankingScript.GetEventTotalRanking (eventInfo.event_id, (int)eventType, GetEndPointRankingData);
	}
	private void GetEndPointRankingData (int userRank, int point, List<RankingInfo> allRanking, List<RankingInfo> friendRanking)
	{
		Utility.DestroyObj (getEventRankingObj);
		eventTypeInfo.user_rank = userRank;
		SetRankingText ();
		
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", gameObject);
		ReleaseEventRankingController modal = prefab.GetComponent<ReleaseEventRankingController> ();
		modal.SetActive (eventInfo, eventType, eventBannerInfo, allRanking, friendRanking, eventReceiver.OnMoveFriendScene);
	}
}
