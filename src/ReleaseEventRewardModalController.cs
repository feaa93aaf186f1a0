/*
 * A reward modal with up to three tabbed panels: high-score, point and special rewards. SetActive
 * fills the three reward lists from the event's event_types dictionary, then opens the requested
 * panel. Showing a tab hides the other two panels, enlarges its own button, shrinks the others and
 * shows its panel. A panel is built with its list, texture name, version and a user score the
 * first time it is shown, and is only reactivated after that. A tab button is hidden when its list
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;

// リリース：イベント報酬モーダル表示
public class ReleaseEventRewardModalController : common_Controller
{
	/// <summary>
	/// The texture names are passed to the panel controllers only when a panel is first built.
	/// </summary>
	private const string highScoreRewardTextureName = "reward_score.png";
	private const string pointRewardTextureName = "reward_point.png";
	private const string specialRewardTextureName = "reward_special.png";

	/// <summary>
	/// The scale of these buttons marks which tab is active.
	/// </summary>
	public Transform buttonHighScore;
	public Transform buttonPoint;
	public Transform buttonSpecial;

	public RewardPanelController highScoreRewardController;
	public RewardPanelController pointRewardController;
	public RewardPanelController specialRewardController;

	// ボタンボタンアクティブ時の上乗せ数
	private const float ACTIVE_BUTTON_ADD_SCALE = 0.04f;

	// バナー画像を遷移先表示状態
	private const int HIGH_SCORE_REWARD	= 1;
	private const int POINT_REWARD		= 2;
	private const int SPECIAL_REWARD	= 3;
	/// <summary>
	/// Starts at 0, which no tab handler compares against, so the first press on any tab goes
	/// through; values 1 to 3 name the panel on screen.
	/// </summary>
	private int displayPanelState		= 0;

	// 呼び出し側が最初に開くタブ（ランキング報酬、ポイント報酬）
	public enum RewardTabType { RANKING = POINT_REWARD, POINT = SPECIAL_REWARD }

	/// <summary>
	/// Set once a panel has been built; after that, showing it only calls SetActive() with no
	/// arguments.
	/// </summary>
	private bool createHighScoreRewardFlg;
	private bool createPointRewardFlg;
	private bool createSpecialRewardFlg;

	/// <summary>
	/// The lists start empty, so an absent event type leaves its tab button hidden.
	/// </summary>
	private List<EventRewardInfo> highScoreRewardList	= new List<EventRewardInfo>();
	private List<EventRewardInfo> pointRewardList		= new List<EventRewardInfo>();
	private List<EventRewardInfo> specialRewardList		= new List<EventRewardInfo>();

	private float version_id					= 0;
	private EventInfo myEventInfo				= null;

	public void SetActive(int firstCreatePanel, EventInfo myEventInfo, float version_id)
	{
		this.myEventInfo	= myEventInfo;
		this.version_id		= version_id;

		// The lists must be filled before DisplayRewardPanel, which uses their counts to show or
		// hide the tab buttons.
		SetRewardList();
		DisplayRewardPanel(firstCreatePanel);
	}

	// リストに報酬をセットする
	private void SetRewardList()
	{
		// Key 1 supplies the high-score list from its ranking rewards.
		if(myEventInfo.event_types.ContainsKey(1)) { highScoreRewardList = myEventInfo.event_types[1].rankingRewardList; }

		// Keys are checked in ascending order and each match overwrites the lists, so the highest
		// key present wins. For example, with keys 2 and 3 the point list comes from 3, while the
		// special list stays from 2 because key 3 does not set it.
		if(myEventInfo.event_types.ContainsKey(2)) { pointRewardList = myEventInfo.event_types[2].rankingRewardList; specialRewardList = myEventInfo.event_types[2].pointRewardList; }
		if(myEventInfo.event_types.ContainsKey(3)) { pointRewardList = myEventInfo.event_types[3].rankingRewardList; }
		if(myEventInfo.event_types.ContainsKey(4)) { pointRewardList = myEventInfo.event_types[4].rankingRewardList; specialRewardList = myEventInfo.event_types[4].pointRewardList; }
		if(myEventInfo.event_types.ContainsKey(6)) { pointRewardList = myEventInfo.event_types[6].rankingRewardList; specialRewardList = myEventInfo.event_types[6].pointRewardList; }
		if(myEventInfo.event_types.ContainsKey(7)) { pointRewardList = myEventInfo.event_types[7].rankingRewardList; }
		if(myEventInfo.event_types.ContainsKey(9)) { pointRewardList = myEventInfo.event_types[9].rankingRewardList; specialRewardList = myEventInfo.event_types[9].pointRewardList; }
		if(myEventInfo.event_types.ContainsKey(10)) { pointRewardList = myEventInfo.event_types[10].rankingRewardList;  }
	}

	#region ボタンイベント
	/// <summary>
	/// Pressing the tab already shown does nothing, so its panel and button scales are not applied
	/// again.
	/// </summary>
	private void OnPushHighScoreReward() { if (displayPanelState == HIGH_SCORE_REWARD) { return ; } DisplayRewardPanel(HIGH_SCORE_REWARD); }
	private void OnPushPointReward() { if (displayPanelState == POINT_REWARD) { return ; } DisplayRewardPanel(POINT_REWARD); }
	private void OnPushSpecialReward() { if (displayPanelState == SPECIAL_REWARD) { return ; } DisplayRewardPanel(SPECIAL_REWARD); }
	#endregion
	
	// パネル表示
	private void DisplayRewardPanel(int rewardState)
	{
		// Button visibility is recomputed on every switch from the list counts.
		buttonHighScore.gameObject.SetActive(highScoreRewardList.Count > 0);
		buttonPoint.gameObject.SetActive(pointRewardList.Count > 0);
		buttonSpecial.gameObject.SetActive(specialRewardList.Count > 0);

		displayPanelState = rewardState;
		// The caller's value is used as given; anything other than 1, 2 or 3 falls to the default
		// case.
		switch (displayPanelState) {
			case HIGH_SCORE_REWARD:
				pointRewardController.activeObject.SetActive(false);
				specialRewardController.activeObject.SetActive(false);
				addScaleButton(buttonHighScore, ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonPoint, -ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonSpecial, -ACTIVE_BUTTON_ADD_SCALE);
				highScoreRewardController.SetTextureColor();
				if (!createHighScoreRewardFlg) {
					createHighScoreRewardFlg = true;
					// The first build takes user_score from the key-1 event type.
					highScoreRewardController.SetActive(myEventInfo, highScoreRewardTextureName, version_id, highScoreRewardList, myEventInfo.event_types[1].user_score);	// 初回パネル作成
				} else {
					highScoreRewardController.SetActive();	// 2回目以降は表示するだけ
				}
				break;
			case POINT_REWARD:
				highScoreRewardController.activeObject.SetActive(false);
				specialRewardController.activeObject.SetActive(false);
				addScaleButton(buttonHighScore, -ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonPoint, ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonSpecial, -ACTIVE_BUTTON_ADD_SCALE);
				pointRewardController.SetTextureColor();
				if (!createPointRewardFlg)
				{
					// user_score comes from the lowest key present, while the list came from the
					// highest. For example, keys 2 and 3 give key 2's score with key 3's ranking
					// list. If none of these keys is present, the flag stays false, so each later
					// visit tries again.
					if(myEventInfo.event_types.ContainsKey(2)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[2].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(3)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[3].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(4)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[4].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(6)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[6].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(7)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[7].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(9)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[9].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(10)) { createPointRewardFlg = true; pointRewardController.SetActive(myEventInfo, pointRewardTextureName, version_id, pointRewardList, myEventInfo.event_types[10].user_score);  }// 初回パネル作成
				} else {
					pointRewardController.SetActive();	// 2回目以降は表示するだけ
				}
				break;
			case SPECIAL_REWARD:
				highScoreRewardController.activeObject.SetActive(false);
				pointRewardController.activeObject.SetActive(false);
				addScaleButton(buttonHighScore, -ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonPoint, -ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonSpecial, ACTIVE_BUTTON_ADD_SCALE);
				specialRewardController.SetTextureColor();
				if (!createSpecialRewardFlg)
				{
					// The flag is set before the key checks, so if none of keys 2, 4, 6 or 9 is
					// present the panel is not built, and later visits only call SetActive().
					createSpecialRewardFlg = true;
					if(myEventInfo.event_types.ContainsKey(2)) { specialRewardController.SetActive(myEventInfo, specialRewardTextureName, version_id, specialRewardList, myEventInfo.event_types[2].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(4)) { specialRewardController.SetActive(myEventInfo, specialRewardTextureName, version_id, specialRewardList, myEventInfo.event_types[4].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(6)) { specialRewardController.SetActive(myEventInfo, specialRewardTextureName, version_id, specialRewardList, myEventInfo.event_types[6].user_score);  }// 初回パネル作成
					else if(myEventInfo.event_types.ContainsKey(9)) { specialRewardController.SetActive(myEventInfo, specialRewardTextureName, version_id, specialRewardList, myEventInfo.event_types[9].user_score);  }// 初回パネル作成
				} else {
					specialRewardController.SetActive();	// 2回目以降は表示するだけ
				}
				break;
			// Any other state, such as 0, behaves like the high-score tab but reads user_score
			// from key 2. displayPanelState keeps that value, so a later high-score press is not
			// skipped.
			default:
				pointRewardController.activeObject.SetActive(false);
				specialRewardController.activeObject.SetActive(false);
				addScaleButton(buttonHighScore, ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonPoint, -ACTIVE_BUTTON_ADD_SCALE);
				addScaleButton(buttonSpecial, -ACTIVE_BUTTON_ADD_SCALE);
				highScoreRewardController.SetTextureColor();
				if (!createHighScoreRewardFlg) {
					createHighScoreRewardFlg = true;
					highScoreRewardController.SetActive(myEventInfo, highScoreRewardTextureName, version_id, highScoreRewardList, myEventInfo.event_types[2].user_score);	// 初回パネル作成
				} else {
					highScoreRewardController.SetActive();	// 2回目以降は表示するだけ
				}
				break;
		}
	}

	/// <summary>
	/// All three axes are set to 0.6 plus the offset, which replaces the current scale instead of
	/// adding to it: the active button gets 0.64 and the others 0.56. Repeated switches therefore
	/// never accumulate scale.
	/// </summary>
	private void addScaleButton(Transform in_button, float in_add)
	{
		Vector3 objectSize = in_button.localScale;
		objectSize.x = 0.6f + in_add;
		objectSize.y = 0.6f + in_add;
		objectSize.z = 0.6f + in_add;
		in_button.localScale = objectSize;
	}

	#region ボタンイベント
	/// <summary>
	/// Hides the modal without checking any loading state.
	/// </summary>
	private void OnPushClose() { base.onModal_Hide(); }  	// 表示を戻す
	#endregion
}
