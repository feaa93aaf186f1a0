/*
 * First page of the non-boss result: it shows the play score for Halloween events and sets up the
 * boss meter. On a clear, a coroutine shows the reward item and animates the meter. When a boss
 * entry follows, it also plays a voice and fades out before asking the sequencer for the next
 * page. On a loss, or on a clear without a boss entry, the page stops at the OK button, which
 * marks the sequencer finished so NextScene ends the sequence instead of opening the roulette
 * page.
 */
using UnityEngine;
using System.Collections;

public class ResultDispBossAppearNormal_Page01 : common_Controller
{
	public GameObject objectGetPoint;			//獲得点数の背景Object
	public UILabel labelGetPoint;				//獲得点数のText
	public GameObject objectOkButton; 			//OkButtonのObject
	public	AudioClip[]	seMeterMaxVoice;		//BossMeter MAX
	public HalloweenResultRewardItem eventItem;	//報酬アイテム
	public EventBossMeter bossMeter;			//ボスメーター
	
	public static readonly string PREFAB_NAME = "ResultItem_BossAppearNormal_Page01";

	private	ResultBossAppearNormalSequencer	sceneSequencer;

	public void SetActive (ResultBossAppearNormalSequencer in_sceneSequencer)
	{
		sceneSequencer = in_sceneSequencer;

		//獲得点数
		if (EventInfo.IsHalloween(SelectStageData.event_id)) {
			labelGetPoint.text = sceneSequencer.resultBossAppear.scoreItems.playScpre.ToString ();
		} else {
			objectGetPoint.SetActive (false);
		}

		//ボスメーター
		string textBossMeter = "ボスメーター";
		if(SelectStageData.eventInfo.IsHalloween())	textBossMeter = "ゴーストメーター";
		bossMeter.SetActive (sceneSequencer.resultBossAppear.beforeBossMeter, sceneSequencer.resultBossAppear.currentBossMeter, sceneSequencer.resultBossAppear.meterAnimationType, textBossMeter);

		if (sceneSequencer.resultBossAppear.isClear) {
			StartCoroutine ("DisplayAnimation");
		} else {
			//ゲージを真ん中に配置
			bossMeter.transform.localPosition = Vector3.zero;

			eventItem.gameObject.SetActive(false);

			bossMeter.SetMeterTextOnly (sceneSequencer.resultBossAppear.currentBossMeter);
			objectOkButton.SetActive(true);
		}
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	private IEnumerator DisplayAnimation ()
	{		
		//Panel移動終了待ち
		while(!isMoveEnd) {yield return null;}
		
		//報酬アイテム表示
		eventItem.SetActive(14, sceneSequencer.resultBossAppear.eventGift.itemId, sceneSequencer.resultBossAppear.eventGift.itemCount, sceneSequencer.resultBossAppear.eventGift.totalItemCount, sceneSequencer.resultBossAppear.eventGift.name);
		while(!eventItem.isDisplayFinished) {
			yield return null;
		}
		
		bossMeter.Play ();

		//ゲージ増減終了待ち
		while (!bossMeter.isAnimationFinished) {
			yield return null;
		}
		
		if (!sceneSequencer.resultBossAppear.isBossEntry) {
			objectOkButton.SetActive(true);
			yield break;
		}
		
		stopMusic ();

		yield return new WaitForSeconds (0.5f);

		int voiceNum = 0;
		bool isBossMeterRunaway = true;
		// The runaway voice is used only when the meter animation is RUNAWAY and the meter is
		// below 100; e.g. RUNAWAY at 80 uses bossMeterRunawayVoiceId, while RUNAWAY at 100 falls
		// back to the user's voice type.
		isBossMeterRunaway &= sceneSequencer.resultBossAppear.meterAnimationType == EventBossMeter.AnimationType.RUNAWAY;
		isBossMeterRunaway &= sceneSequencer.resultBossAppear.currentBossMeter < 100;
		
		if (isBossMeterRunaway) {
			voiceNum = sceneSequencer.resultBossAppear.bossMeterRunawayVoiceId;
		} else {
			voiceNum = (int)OptionData.voiceType;
		}
		
		if(seMeterMaxVoice.Length > voiceNum && seMeterMaxVoice[voiceNum] != null) playSE(seMeterMaxVoice[voiceNum]);
		yield return new WaitForSeconds (3.0f);
		
		//Scene移行
		sceneSequencer.StartFade (0.0f, 1.0f, 0.4f);
		
		// The fade to opaque lasts 0.4 s, and the roulette page fades it back out, so the page
		// swap happens behind the overlay.
		while (sceneSequencer.isFadeRunning) {
			yield return null;
		}
		
		sceneSequencer.NextScene ();
	}
	
	/// <summary>
	/// OKボタン.
	/// </summary>
	private void OnOkButton ()
	{
		// Marking the sequencer finished first makes NextScene end the result rather than advance
		// to the roulette page.
		sceneSequencer.isDisplayFinished = true;
		sceneSequencer.NextScene ();
	}
}
