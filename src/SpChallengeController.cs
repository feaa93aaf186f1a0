/*
 * Runs the special-challenge flow after a result. SetActive stores the callbacks, resets the
 * shared state, stops the music, and either advances to the start effect or fades out when there
 * is no roulette data. Each NextScene call moves one step through start effect, select modal,
 * roulette and finish, destroying the previous scene's object. Declining at the select step fades
 * out and cancels. At finish, the chosen music and challenge become a stage description that is
 * passed to the OK callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpChallengeController : SpChallengeSequencer
{
	public GameObject objectBackGroundFade;
	public SpChallengeStartEffect startEffects;
	public SpChallengeSelectModal selectModal;
	public SpChallengeRoulette roulette;

	Action<StageInfoBase, int, int> OnSpChallengeOk;
	Action OnSpChallengeCancel;
	Action callbackDestroyPointEvent;

	ReleaseEventStageInfo stageInfo = new ReleaseEventStageInfo ();
	
	void Update ()
	{
	}

	void Start ()
	{
	}

	public void SetActive (
		ResultEventInfo in_resultEventInfo,
		Action<StageInfoBase, int, int> in_spChallengeOk,
		Action in_spChallengeCancel,
		Action callbackDestroyPointEvent)
	{
		this.OnSpChallengeOk = in_spChallengeOk;
		this.OnSpChallengeCancel = in_spChallengeCancel;
		this.callbackDestroyPointEvent = callbackDestroyPointEvent;

		Init ();
		// Set after Init, because Init replaces commonInfo; swapping the order would lose the
		// result.
		this.commonInfo.resultEventInfo = in_resultEventInfo;

		//roulette中はイベント(メイン)bgmをストップさせておく
		stopMusic ();

		//ルーレット情報があればチャレンジ演出がある
		if (in_resultEventInfo.roulette != null) {
			NextScene ();
		} else {
			StartCoroutine ("ChallengeCancelFadeOut");
		}
	}

	public override void NextScene ()
	{
		// Pre-increment: from NONE the first call lands on START, and each later call on the next
		// step.
		switch (++currentSceneIndex) {
		case (int)SceneIndex.START:
			startEffects.SetActive (this);
			break;
		case (int)SceneIndex.SELECT:
			selectModal.SetActive (this);
			Utility.DestroyObj (startEffects.gameObject);
			Resources.UnloadUnusedAssets ();
			break;
		case (int)SceneIndex.ROULETTE:
			// Reads the shared choice; unless it is true, the roulette is skipped and the flow
			// fades out.
			if (this.commonInfo.isChallenge) {
				roulette.SetActive (this);
				Utility.DestroyObj (selectModal.gameObject);
				callbackDestroyPointEvent ();
			} else {
				StartCoroutine ("ChallengeCancelFadeOut");
			}
			break;
		case (int)SceneIndex.FINISH:
			CreateStageInfo ();
			break;
		}
	}

	void CreateStageInfo ()
	{
		RouletteTextData roulette = this.commonInfo.resultEventInfo.roulette;

		//チャレンジの情報をstageInfoに格納
		stageInfo.clearType = roulette.choiceChallenge.clearType;
		stageInfo.clearPoint = roulette.choiceChallenge.clearScore;

		//選曲情報をstageInfoに格納
		stageInfo.music_id = roulette.choiceMusic.musicId;
		stageInfo.track_number = roulette.choiceMusic.trackNumber;

		//使用する属性
		stageInfo.band_id = BandData.bandList [MusicData.getBandID (stageInfo.music_id)].id;
		stageInfo.attribute = BandData.bandList [stageInfo.band_id].zokusei_id;
			
		//曲名
		stageInfo.music_title = MusicData.musicList [stageInfo.music_id].title;
			
		//通常MGSレベルを上げた状態で設定
		stageInfo.stage_soul = 1000;
		
		//ノーチェンジ時の速度の取得
		float baseSpeed = MusicData.musicList [stageInfo.music_id].base_speed;
		// A bpmSpeed of 0 leaves the base speed unscaled.
		if (roulette.choiceMusic.bpmSpeed != 0f) {
			baseSpeed *= roulette.choiceMusic.bpmSpeed;
		}

		//MM係数を取得
		float baseMMRate = 0.5f;
		// 0.5 × 3 + 1 = 2.5, so a base speed of 4 becomes 10.
		float mmRate = baseMMRate * 3f + 1f;

		//係数をかけた速度の取得
		float newSpeed = baseSpeed * mmRate;
		stageInfo.beat_speed = newSpeed;

		//選曲結果ダイアログを閉じてゲーム開始へ
		this.OnSpChallengeOk (stageInfo, roulette.choiceChallenge.id, roulette.choiceMusic.damageCount);
	}


	private IEnumerator ChallengeCancelFadeOut ()
	{
		TweenAlpha tweenAlpha = this.objectBackGroundFade.GetComponent<TweenAlpha> ();
		if (tweenAlpha != null) {
			UIWidget widget = this.objectBackGroundFade.GetComponent<UIWidget> ();
			float from = 1.0f;
			if (widget != null) {
				from = widget.alpha;
			}
			tweenAlpha.enabled = false;
			tweenAlpha.from = from;
			tweenAlpha.to = 0;
			tweenAlpha.duration = 0.3f;
			tweenAlpha.Reset ();
			tweenAlpha.enabled = true;
		}
		yield return new WaitForSeconds (0.3f);
		this.objectBackGroundFade.SetActive (false);
		this.OnSpChallengeCancel ();
		Destroy (this.gameObject);
	}
}
