/*
 * Shows the stages of the selected Event10 area. setImageData runs a chain of image loads: each
 * loaded texture is placed, the state moves on and the next image is requested, and the chain ends
 * by building the stage buttons. Pressing a stage checks event end, display state, stamina and
 * money, then opens a confirm modal. OK stores the stage on the page controller and opens the
 * roulette page. modalFlg blocks any further stage press while the modal is open.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Event10_SelectStage : Event09_SelectStage {
	public const string PREFAB_NAME = "Event10_SelectStage";
	private const string IMAGE_EVENT_RANK_FRAME_STAGE = "event_rank_frame_stage.png";
	
	/// <summary>
	/// Vertical positions of the reward object for normal and extra areas; the one used is picked
	/// once the reward frame has loaded.
	/// </summary>
	private const float normalRankingObjectPosY = -325f;
	private const float extraRankingObjectPosY = -300f;

	public Transform eventGachaButton;
	#region программный код

	#region open public method

	// START
	public override void SetActive(PageSequencerBase in_sequencer) {
		base.SetActive(in_sequencer);
	
		// Extraエリアの場合は、位置を変える
		eventGachaButton.localPosition = new Vector3(isExtraArea ? 0f : eventGachaButton.localPosition.x, eventGachaButton.localPosition.y);
	}

	// ガチャボタン
	private void OnEventGachaButton() {
		sequencer.OnMoveGachaPage(sequencer.eventType, sequencer.selectAreaId);
	}
	
	// 背景画像取得
	public override void setImageData(Texture2D img) {
		
		// imageLoadState decides where a loaded texture goes, so each case advances the state
		// before it requests the next image. The order is area release frame, area banner, reward
		// frame, stage title, and then the stage list.
		switch (imageLoadState) {
		case ImageLoadState.AREA_RELEASE_FRAME:			// エリア解放
			areaReleaseBaseTexture.gameObject.SetActive(true);
			areaReleaseBaseTexture.mainTexture = img;
			areaReleaseBaseTexture.MakePixelPerfect ();
			imageLoadState = ImageLoadState.AREA_BANNER;
			GetAreaBannerTexture();
			break;

		case ImageLoadState.AREA_BANNER:				// エリアバナー
			areaBannerTexture.gameObject.SetActive(true);
			areaBannerTexture.mainTexture = img;
			areaBannerTexture.MakePixelPerfect ();
			imageLoadState = ImageLoadState.EVENT_REWARD_FRAME;
			getImageData(sequencer.eventBannerInfo.GetFilePath(), IMAGE_EVENT_RANK_FRAME_STAGE, sequencer.eventBannerInfo.version_id);
			break;

		case ImageLoadState.EVENT_REWARD_FRAME:			// 報酬枠
			textureEventRewardFrame.gameObject.SetActive(true);
			textureEventRewardFrame.mainTexture = img;
			textureEventRewardFrame.MakePixelPerfect ();
			// For example, an extra area puts the reward object at y = -300 and a normal area at y
			// = -325.
			float posY = isExtraArea ? extraRankingObjectPosY : normalRankingObjectPosY;
			rewardObject.localPosition = new Vector3(rewardObject.localPosition.x, posY);
			imageLoadState = ImageLoadState.STAGE_TITLE;
			getImageData(sequencer.eventBannerInfo.GetFilePath(), IMAGE_STAGE_TEXT_BG, sequencer.eventBannerInfo.version_id);
			break;

		case ImageLoadState.STAGE_TITLE:				// ステージタイトル
			foreach (UITexture textureTitleBackGround in titleBackgroundTexture) {
				textureTitleBackGround.mainTexture = img;
			}
			// This last step sets no new state, so the chain stops here once the buttons are
			// built.
			CreateStageList();			// ステージ一覧作成
			break;
		}
	}
	
	// ユーザーのスコア情報設定
	protected override void SetUserScore() {
		// A rank or score of zero or below shows dashes in both labels. For example, rank 5 with
		// score 0 shows "-----" twice.
		if (sequencer.eventTypeInfo.user_rank <= 0 || sequencer.eventTypeInfo.user_score <= 0) {
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
		} else {
			labelUserRank.text = sequencer.eventTypeInfo.user_rank.ToString();
			labelUserScore.text = sequencer.eventTypeInfo.user_score.ToString();
		}
	}

	// 次の報酬
	protected override void SetNextReward() {

	}
	
	#endregion

	#region 内部メソッド
	
	// ステージリストの作成
	private void CreateStageList() {
		foreach (UISprite spriteBg in spriteStageBg) {
			spriteBg.color = sequencer.eventBannerInfo.GetEventTypeBgStageColor((int)sequencer.eventType);
		}
		// i counts only the stages that are displayed, so the button indices stay consecutive even
		// when some stages are hidden.
		int i = 0;
		int selectAreaId = sequencer.selectAreaId;
		// The area list is indexed by the selected area id, and the stages come from that area.
		EventAreaInfo eventArea = eventAreaList[selectAreaId];
		eventStageList = eventArea.eventStageList;
		foreach (KeyValuePair<int ,ReleaseEventStageInfo> kvp in eventStageList) {
			if (kvp.Value.StageOnDisplay()) {
				GameObject go = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_StageButton",
				                            isExtraArea ? extraStageParentObject : normalStageParentObject);
				Event10_StageButton stage = go.GetComponent<Event10_StageButton>();
				stage.SetActive(i, kvp.Value, sequencer.eventBannerInfo, OnSelectStage, GetImageEnd);
				i++;
			}
		}
	}
	
	// ステージボタンを押した
	private void OnSelectStage(ReleaseEventStageInfo in_releaseEventStageInfo) {
		// 表示モーダルを閉じる前に押していたらなにもしない
		if (modalFlg) {
			return;
		}
		// イベント終了していた場合は、強制的にイベント終了する
		if (sequencer.eventInfo.IsEventClose()) {
			sequencer.eventReceiver.OnEventEnded();
			return;
		}

		releaseEventStageInfo = in_releaseEventStageInfo;

		// ステージを押した時に、表示が消えていたらスレーブを引き直す
		if (!releaseEventStageInfo.StageOnDisplay()) {
			sequencer.NextSequence((int)Event10_PageController.PageType.STAGE_RELOAD);
			return;
		}
		
		int use_stamina = releaseEventStageInfo.use_stamina;
		// If the cost is above the maximum stamina, no recovery can help, so the player is told to
		// raise their rank. For example, a maximum of 20 against a cost of 25 shows this message.
		if (UserData.stamina_max < use_stamina) {
			popOKWindow ("プレイするためのハートが足りていません。ランクを上げてね！");
			return;
		}
		// Any return value other than -1 or -2 lets the press go on to the confirm modal.
		int stagePlayOk = releaseEventStageInfo.IsStagePlayOK();
		if (stagePlayOk == -1) {				// 体力チェック
			popErrorWindow ("ハートが足りません\nハートを回復する必要があります", OnHeartEmpty);
		    return;
		} else if (stagePlayOk == -2) {			// 所持金チェック
			popErrorWindow("サウンドルが足りません");
			return;
		}
		
		// The flag is set before the modal is created, so a second press that arrives while it is
		// open returns at the top of this method.
		modalFlg = true;
		// 表示モーダル
		GameObject goModal = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_CheckRouletteModal",
				                            gameObject);
		Event10_CheckRouletteModal modal = goModal.GetComponent<Event10_CheckRouletteModal>();
		modal.SetActive(releaseEventStageInfo, OnOKButton, OnCancelButton);
	}
	
	// モーダルでOKを押した
	private void OnOKButton() {
		(sequencer as Event10_PageController).selectStageInfo = releaseEventStageInfo;
		pageSequencer.NextSequence((int)Event10_PageController.PageType.ROULETTE);
		// The flag is cleared only after the page change has been requested.
		modalFlg = false;
	}
	
	// モーダルでキャンセルを押した
	private void OnCancelButton() {
		modalFlg = false;
	}

	// 開催確認
	protected override void CheckDispStageObjects() {
		// Only the buttons under the parent for the current area type are checked. The first stage
		// that is no longer displayed triggers a stage reload and ends the loop.
		Event10_StageButton[] releaseEventStageButtons = null;
		if (isExtraArea) {
			releaseEventStageButtons = extraStageParentObject.GetComponentsInChildren<Event10_StageButton>();
		} else {
			releaseEventStageButtons = normalStageParentObject.GetComponentsInChildren<Event10_StageButton>();
		}
		
		foreach (Event10_StageButton stage in releaseEventStageButtons) {
			// 表示しているステージの一つに表示情報がfalseの場合は、チェック処理開始
			if (!stage.releaseEventStageInfo.StageOnDisplay()) {
				sequencer.NextSequence((int)Event10_PageController.PageType.STAGE_RELOAD);
				break;
			}
		}
	}
	#endregion
	#endregion
}
