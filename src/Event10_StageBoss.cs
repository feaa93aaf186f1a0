/*
 * The boss page for Event10. It builds a single boss button from the user's boss stage and loads a
 * boss banner whose file name comes from the boss info. A stage chosen here goes straight to
 * booster selection, with no roulette. setImageData handles only the rank frame image and then
 * ends the load chain.
 */
using UnityEngine;

public class Event10_StageBoss : Event07_StageBoss {
	public const string PREFAB_NAME = "Event10_StageBoss";
	
	#region программный код
	
	#region open public method
	
	public override void SetActive(PageSequencerBase in_pageSequencer) {
		base.SetActive (in_pageSequencer);
	}
	
	// ステージリスト作成
	protected override void CreateSelectList() {
		Event10_UserInfo userInfo = eventTypeInfo.userEventInfo as Event10_UserInfo;
		
		GameObject go = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "EventQuestBossButton", objectParentSelectList);
		CreateEventBossButton cebb = go.GetComponent<CreateEventBossButton>();
		// Index 0 is passed because only one boss button is created.
		cebb.SetActive(this, eventInfo, 0, jacketAtlas, eventType, userInfo.bossStage);
	}
	
	// ボスバナー作成
	protected override void CreateBossBanner() {
		
		Event10_UserInfo userInfo = eventTypeInfo.userEventInfo as Event10_UserInfo;
		
		// The file name is built as "BossBanner_", then the image name, then ".png". For example,
		// the image name "abc" gives "BossBanner_abc.png".
		string fileName = "BossBanner_";
		fileName += userInfo.bossInfo.getImageName ();
		fileName += ".png";
		
		bossBanner.SetActive(
			eventInfo.GetFilePath (),
			fileName,
			eventBannerInfo.version_id
			);
	}
	
	// ステージを押した
	public override void OnQuestSelectButton(StageInfoBase in_selectStage) {
		(sequencer as Event10_PageController).selectStageInfo = in_selectStage;
		sequencer.NextSequence ((int)Event10_PageController.PageType.SELECT_BOOSTER);
	}
	
	public override void setImageData(Texture2D img) {

		if (imageLoadState == ImageLoadState.EVENT_RANK_FRAME) {		// イベントランキング枠
			textureEventRankFrame.mainTexture = img;
			textureEventRankFrame.MakePixelPerfect ();
			// The state is set to NONE so that a later image does not overwrite the frame.
			imageLoadState = ImageLoadState.NONE;
		}
	}

	#endregion
	
	#endregion
}
