/*
 * Fills a boss-battle result panel from a ResultBossAppear: the win or lose title and backdrop,
 * the point labels, and then the user rank animation. When the rank display reports completion
 * through its callback, a coroutine plays a win or lose voice. If there is a gift, it then runs
 * the reward item display. isDisplayFinished turns true only at the end of that chain, so callers
 * can poll it.
 */
using UnityEngine;
using System.Collections;

public class ResultDispBossAppearBoss : common_Controller
{
	public AudioClip[]	seLoseVoice;
	public	AudioClip[]	seWinVoice;
	public GameObject labelTitleWin;
	public GameObject labelTitleLose;
	public GameObject objectWin;
	public GameObject objectLose;
	public UILabel labelClearPoint;
	public UILabel labelComboBonus;
	public UILabel labelDifficultyBonus;
	public UILabel labelGetPoint;
	public ResultItemUserRank userRank;
	public HalloweenResultRewardItem eventItem;

	public static readonly string PREFAB_NAME = "ResultItem_BossAppearBoss";
	
	[HideInInspector]
	public	bool	isDisplayFinished;

	private	ResultBossAppear	resultBossAppear;

	public void SetActive (ResultInfo in_resultInfo)
	{
		resultBossAppear = in_resultInfo as ResultBossAppear;
		isDisplayFinished = false;

		// A gift count of zero or less hides the reward item here, and DisplayRewardItem checks
		// the same count to skip the item display.
		if (resultBossAppear != null && resultBossAppear.eventGift.itemCount <= 0) 
			eventItem.gameObject.SetActive(false);
		
		if (resultBossAppear != null) {
			//title
			labelTitleWin.SetActive (resultBossAppear.isClear);
			labelTitleLose.SetActive (!resultBossAppear.isClear);

			//title bg
			objectWin.SetActive (resultBossAppear.isClear);
			objectLose.SetActive (!resultBossAppear.isClear);

			//score point
			if (resultBossAppear.isClear) {
				labelComboBonus.text = resultBossAppear.scoreItems.comboPoint.ToString();
				labelDifficultyBonus.text = resultBossAppear.scoreItems.difficultyPoint.ToString();
			}
			labelClearPoint.text = resultBossAppear.scoreItems.clearPoint.ToString ();
			labelGetPoint.text = resultBossAppear.scoreItems.playScpre.ToString();

			//userRank
			if (userRank != null) {
				string textEventPoint = "累計イベントポイント";
				if (SelectStageData.event_type == 7)	textEventPoint = "累計討伐ポイント";
				userRank.SetActive (textEventPoint, OnUserRankDisplayFinished);
			}
		} else {
			isDisplayFinished = false;
		}
	}

	/// <summary>
	/// userRank表示終了時に呼ばれる.
	/// </summary>
	private void OnUserRankDisplayFinished()
	{
		// The coroutine is started by its name, so renaming DisplayRewardItem breaks this call
		// without a compile error.
		StartCoroutine ("DisplayRewardItem");
	}
	
	/// <summary>
	/// 報酬Items Animation
	/// </summary>
	private IEnumerator DisplayRewardItem()
	{
		//勝敗SE
		int voiceNum = (int)OptionData.voiceType;
		if (resultBossAppear.isClear) {
			// The user's voice type is the index into the clip array; an index past the end or an
			// empty slot plays nothing.
			if(seWinVoice.Length > voiceNum && seWinVoice[voiceNum] != null) playSE(seWinVoice[voiceNum]);
		} else {
			if(seLoseVoice.Length > voiceNum && seLoseVoice[voiceNum] != null) playSE(seLoseVoice[voiceNum]);
		}

		yield return new WaitForSeconds (0.1f);

		if (resultBossAppear.eventGift.itemCount <= 0) {
			isDisplayFinished = true;

			yield break;
		}

		//報酬アイテム表示
		eventItem.SetActive(14, resultBossAppear.eventGift.itemId, resultBossAppear.eventGift.itemCount, resultBossAppear.eventGift.totalItemCount, resultBossAppear.eventGift.name);
		while(!eventItem.isDisplayFinished) {
			yield return null;
		}

		isDisplayFinished = true;
	}
}
