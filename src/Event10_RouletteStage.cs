/*
 * Runs the roulette step for an Event10 stage. Setup reads the user's event data and the chosen
 * stage, builds the background from the stage's image id, and then either restores a roulette that
 * is already confirmed or creates the stage-fetch component and starts the "PrepareWait"
 * coroutine. When the roulette stops, SelectRouletteStage copies the winning challenge and music
 * onto the selected stage and starts SendStopRoulette. SendStopRoulette reports the stop unless
 * the result was already confirmed, then moves to booster selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Event10_RouletteStage : Event09_RouletteStage {
	public const string PREFAB_NAME = "Event10_RouletteStage";

	private Event10_UserInfo userInfo;
	#region программный код

	#region open public method

	// 設定
	protected override void Setup() {
		userInfo = sequencer.eventTypeInfo.userEventInfo as Event10_UserInfo;
		Event10_PageController controller = pageSequencer as Event10_PageController;
		selectStage = controller.selectStageInfo;
		ReleaseEventStageInfo info = selectStage as ReleaseEventStageInfo;
		// The image id is padded to three digits with a leading underscore: 7 gives "_007" and 123
		// gives "_123". Longer ids are kept whole.
		string backImageNo = "_" + info.image_id.ToString().PadLeft(3, '0');
		roulette.CreateBackground(sequencer.eventBannerInfo, backImageNo);
		// A non-null confirmedRoulette means the result was already decided. The flag set here
		// makes SendStopRoulette skip its notice and go straight to the next page.
		if (userInfo.confirmedRoulette != null) {
			// 決定ルーレット情報受取
			isConfirmedRoulette = true;
			selectStage = userInfo.confirmedStage;
			rouletteData = userInfo.confirmedRoulette;
			roulette.SetActive(null, this, rouletteData);
		}
		else {
			// 通常ルーレット抽選開始
			if (getRouletteStage == null) {
				GameObject _go = new GameObject("getRouletteStage");
				setParent_Object (gameObject.transform, _go.transform);
				getRouletteStage = _go.AddComponent<GetReleaseEventRouletteStageNew>();
			}
			StartCoroutine("PrepareWait");
		}
	}
	
	// ルーレット完了通知
	protected override IEnumerator SendStopRoulette() {
		int event_id = sequencer.eventInfo.event_id;
		int event_type_id = (int)sequencer.eventType;
		int choiceRouletteId = rouletteData.choiceMusic.id;

		// 決定済みの場合は通知済みなので飛ばす
		if (!isConfirmedRoulette) {
			// The flag is cleared before the call, so the loop below polls once per frame and the
			// page advances only after the flag becomes true again.
			isSendStopRoulette = false;
			getRouletteStage.StopRoulette(OnSendStopRoulette, event_id, event_type_id, choiceRouletteId, selectStage.id);
			while (!isSendStopRoulette) {
				yield return null;
			}
		}
		pageSequencer.NextSequence((int)Event10_PageController.PageType.SELECT_BOOSTER);
	}
	
	// ルーレットの当選ステージ選択＆通知
	protected override void SelectRouletteStage() {
		// 当選したステージ情報をReleaseEventStageInfoへ当てはめる
		selectStage.clearType = rouletteData.choiceChallenge.clearType;
		selectStage.clearPoint = rouletteData.choiceChallenge.clearScore;
		selectStage.music_id = rouletteData.choiceMusic.musicId;
		selectStage.boss_id = rouletteData.choiceMusic.enemyId;
		selectStage.track_number = rouletteData.choiceMusic.trackNumber;
		// The band comes from the music id, and the attribute is then read from that band's entry,
		// so music_id must be set first.
		selectStage.band_id = BandData.bandList [MusicData.getBandID (selectStage.music_id)].id;
		selectStage.attribute = BandData.bandList [selectStage.band_id].zokusei_id;
	               selectStage.music_title = MusicData.musicList [selectStage.music_id].title;
		selectStage.stage_status = (int)StageInfoBase.TOUR_TYPE.ONE_PLAY;				// DEFAULT通常ステージ
		// A boss_id of 0 keeps the stage as a normal one-play stage, and any other value turns it
		// into a boss battle.
		if (selectStage.boss_id != 0) {
			selectStage.stage_status = (int)StageInfoBase.TOUR_TYPE.BOSS_BATTLE;			// BOSSステージ
		}
		(pageSequencer as Event10_PageController).selectStageInfo = selectStage;
		// ルーレットストップを通知
		StartCoroutine ("SendStopRoulette");
	}

	#endregion
	
	#endregion
}
