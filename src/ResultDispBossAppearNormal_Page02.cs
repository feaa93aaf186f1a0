/*
 * Second page of the non-boss result: a boss roulette and a music roulette that land on the
 * entries chosen in the result data. Its coroutine loads a background image, starts the roulette
 * music, fades the shared overlay out, plays a start voice and spins both roulettes. It then waits
 * for the stop button, stops the roulettes with a short stagger, waits for both to finish and
 * hands control back to the sequencer.
 */
using UnityEngine;
using System.Collections;

public class ResultDispBossAppearNormal_Page02 : common_Controller
{
	public UISprite spriteRouletteBossBack;			//ボスルーレット背景
	public EventRoulette rouletteBoss;				//ボスルーレット
	public EventRoulette rouletteMusic;				//楽曲ルーレット
	public UITexture textureBackground;				//背景
	public	AudioClip	bgmRoulette;				//Roulette BGM
	public	AudioClip[]	seRouletteStart;			//Roulette Start
	
	public static readonly string PREFAB_NAME = "ResultItem_BossAppearNormal_Page02";

	private	bool				isRouletteStop;

	private	bool				isBackgroundLoaded;

	private	ResultBossAppearNormalSequencer	sceneSequencer;

	/// <summary>
	/// Sets the active.
	/// </summary>
	/// <param name="in_sceneSequencer">In_scene sequencer.</param>
	public void SetActive (ResultBossAppearNormalSequencer in_sceneSequencer)
	{
		sceneSequencer = in_sceneSequencer;
		
		//ルーレット設定
		rouletteBoss.SetActive (sceneSequencer.resultBossAppear.roulette.GetBossTextArray(), sceneSequencer.resultBossAppear.roulette.choiceBoss.text, null);
		rouletteMusic.SetActive (sceneSequencer.resultBossAppear.roulette.GetMusicTextArray(), sceneSequencer.resultBossAppear.roulette.choiceMusic.text, null);
		if(SelectStageData.eventInfo.IsHalloween())	spriteRouletteBossBack.spriteName = "ghost";

		isRouletteStop = false;

		StartCoroutine ("DisplayAnimation");
	}

	/// <summary>
	/// 演出開始.
	/// </summary>
	private IEnumerator DisplayAnimation()
	{
		isBackgroundLoaded = false;
		// getImageData answers through the setImageData override below, which sets
		// isBackgroundLoaded; the loop waits for that before the fade begins.
		getImageData (EventBannerInfo.GetFilePath (SelectStageData.event_id), "roulette_back.png", SelectStageData.version_id);
		while (!isBackgroundLoaded) {
			yield return null;
		}

		playBGM (bgmRoulette, true);

		sceneSequencer.StartFade (1.0f, 0.0f, 0.2f);

		while (sceneSequencer.isFadeRunning) {
			yield return null;
		}

		int voiceNum = 0;
		bool isBossMeterRunaway = true;
		// This is the same voice choice as the first page: RUNAWAY with a meter under 100 selects
		// bossMeterRunawayVoiceId, and anything else selects the user's voice type.
		isBossMeterRunaway &= sceneSequencer.resultBossAppear.meterAnimationType == EventBossMeter.AnimationType.RUNAWAY;
		isBossMeterRunaway &= sceneSequencer.resultBossAppear.currentBossMeter < 100;
		
		if (isBossMeterRunaway) {
			voiceNum = sceneSequencer.resultBossAppear.bossMeterRunawayVoiceId;
		} else {
			voiceNum = (int)OptionData.voiceType;
		}
		
		if(seRouletteStart.Length > voiceNum && seRouletteStart[voiceNum] != null) playSE(seRouletteStart[voiceNum]);

		yield return new WaitForSeconds (0.1f);

		//ルーレット演出開始
		rouletteBoss.StartRoll ();
		yield return new WaitForSeconds (0.2f);
		rouletteMusic.StartRoll ();

		// isRouletteStop is cleared in SetActive, so a stop press that arrives before the rolls
		// start is kept and this loop passes at once.
		while (!isRouletteStop) {
			yield return null;
		}

		//UIボタン押下時に停止
		rouletteBoss.StopRoll ();
		yield return new WaitForSeconds (0.2f);
		rouletteMusic.StopRoll ();

		//演出終了待ち
		while (!rouletteBoss.IsFinished () || !rouletteMusic.IsFinished ()) {
			yield return null;
		}

		//ルーレット終了後時間調整
		yield return new WaitForSeconds (2.5f);

		//Scene移行
		sceneSequencer.NextScene ();
	}

	/// <summary>
	/// 画像取得コールバック .
	/// </summary>
	/// <param name="img">Image Data</param>
	public override void setImageData (Texture2D img)
	{
		textureBackground.mainTexture = img;
		
		isBackgroundLoaded = true;
	}

	/// <summary>
	/// StopボタンCallback
	/// </summary>
	private void OnStopButton ()
	{
		isRouletteStop = true;
		stopMusic ();
	}
}
