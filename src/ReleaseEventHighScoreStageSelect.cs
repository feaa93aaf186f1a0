/*
 * Stage-select page for a high-score event. SetActive lets the base class set up, writes the
 * player's rank and score from the sequencer's event info, and requests the rank-frame image,
 * which setImageData applies. The buttons open the skill-detail, reward and ranking modals. The
 * ranking button first fetches totals through a temporary GetEventRanking object; the callback
 * destroys that object, stores the returned rank and opens the ranking modal with both lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReleaseEventHighScoreStageSelect : ReleaseEventStageSelect
{
	public UILabel labelUserRank;
	public UILabel labelUserScore;

	//一時的にランキング情報を，ポップアップを開きたいだけのために取得する時に使用する
	private GameObject getEventRankingObj;

	public override void SetActive (PageSequencerBase in_pageSequencer)
	{
		base.SetActive (in_pageSequencer);

		//順位と点数のセット
		SetRankingText ();

		//報酬バンドの画像
		if (textureEventRankFrame != null) {
			getImageData (eventBannerInfo.GetFilePath (), "hiscore_event_rank_frame_large.png", eventBannerInfo.version_id);
		}
	}

	public override void setImageData (Texture2D img)
	{
		this.textureEventRankFrame.mainTexture = img;
		this.textureEventRankFrame.MakePixelPerfect ();
	}


	private void SetRankingText ()
	{
		EventTypeInfo eventTypeInfo = sequencer.eventTypeInfo;

		// If either value is 0 or less, both labels show the placeholder; for example, rank 3 with
		// score 0 shows neither.
		if (eventTypeInfo.user_rank <= 0 || eventTypeInfo.user_score <= 0) {
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
		} else {
			labelUserRank.text = eventTypeInfo.user_rank.ToString ();
			labelUserScore.text = eventTypeInfo.user_score.ToString ();
		}
	}

	private void OnPushSpecialSkillDetailButton ()
	{
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Event01/", "HighScoreEventModal", gameObject);
		HighScoreEventModal modal = prefab.GetComponent<HighScoreEventModal> ();
		modal.SetActive (eventInfo, eventBannerInfo.version_id);
	}

	private void OnPushRankingRewardButton ()
	{
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardPanelModal", gameObject);
		ReleaseEventRewardModalController modal = prefab.GetComponent<ReleaseEventRewardModalController> ();
		modal.SetActive (1, eventInfo, eventBannerInfo.version_id);
	}

	//順位表を押したとき
	private void OnPushHighScoreRankingButton ()
	{
		getEventRankingObj = new GameObject ();
		GetEventRanking rankingScript = getEventRankingObj.AddComponent<GetEventRanking> ();
		rankingScript.GetEventTotalRanking (eventInfo.event_id, (int)eventType, GetEndHighScoreRankingData);
	}
	private void GetEndHighScoreRankingData (int userRank, int score, List<RankingInfo> allRanking, List<RankingInfo> friendRanking)
	{
		Utility.DestroyObj (getEventRankingObj);
		// Only user_rank is written back before the labels are refreshed, so the score label still
		// shows the stored user_score.
		eventTypeInfo.user_rank = userRank;
		SetRankingText ();
		
		GameObject prefab = InstantiateObjects ("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RankingModal", gameObject);
		ReleaseEventRankingController modal = prefab.GetComponent<ReleaseEventRankingController> ();
		modal.SetActive (eventInfo, eventType, eventBannerInfo, allRanking, friendRanking, eventReceiver.OnMoveFriendScene);
	}
}
