/*
 * Shows the stage-select page for the selected area once its stage data is present. SetActive
 * hands its arguments to the base class, picks a default area, and calls NextSequence, which
 * starts the Open coroutine. Open requests stage data only when the area lacks it, then polls the
 * area's flag every frame. Once the flag is set, it builds the prefab name and transitions without
 * delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event01_PageController : ReleaseEventTypePageController 
{
	///////////////////////////////////////////////////
	// 定数
	///////////////////////////////////////////////////
	public const string IMAGE_EVENT_RANK_FRAME_LARGE = "hiscore_event_rank_frame_large.png";		/// 1位枠大
	public const string IMAGE_EVENT_RANK_FRAME_SMALL = "hiscore_event_rank_frame_small.png";		/// 2、3位枠小
	public const string IMAGE_EVENT_TOP_BUTTON = "hiscore_top_button.png";                          ///　順位最上位ボタン

	///////////////////////////////////////////////////
	// SetActive
	///////////////////////////////////////////////////
	public override void SetActive ( EventTypeInfo.EVENT_TYPE in_eventType, 
	                                 EventInfo in_eventInfo, 
	                                 EventBannerInfo in_eventBannerInfo, 
	                                 int in_pageId = 0,
	                                 int in_pageAreaId = 0, 
	                                 IReleaseEventTypePageMessage in_messenger=null 
	) {
		base.SetActive(
			in_eventType, 
			in_eventInfo, 
			in_eventBannerInfo,
			in_pageId,
			in_pageAreaId, 
			in_messenger
			);

		// Zero means no area was passed in, so the first id in event_area_ids is used; that list
		// must hold at least one entry.
		if ( selectAreaId==0 ) {
			selectAreaId = eventTypeInfo.event_area_ids[ 0 ];
		}

		NextSequence(0);
	}

	///////////////////////////////////////////////////
	// 開く
	///////////////////////////////////////////////////
	private IEnumerator Open () {

		// ステージ情報確認
		if ( ! eventTypeInfo.areaList[selectAreaId].isGetStageData ) {
			// ステージデータ読み込み開始
			getEventStageData.GetStage( OnGetEventStageEnd, (int)eventType, selectAreaId );
		}

		// ステージ情報取得待ち
		while ( ! eventTypeInfo.areaList[selectAreaId].isGetStageData ) {
			// If the area's stage-data flag never turns true, this loop keeps yielding and the
			// page never opens.
			yield return null;
		}

 		string prefabName = string.Empty;
		prefabName += "ReleaseEventHighScoreStageSelect";

		// ハロウィンのトンネル
		bool isHalloween = false;
		foreach (int eventId in eventInfo.event_type_ids)
		{
			if (EventInfo.IsHalloween(eventId))
			{
				isHalloween = true;
				break;
			}
		}

		// One Halloween id in event_type_ids is enough. The event type key text is then appended
		// to the prefab name, so a prefab with that longer name must exist in the folder.
		if( isHalloween == true )
		{
			prefabName += eventInfo.GetEventTypeKeyText();
		}

		// ページ遷移
		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event01/", prefabName, isImmediate:true );

		yield break;
	}

	///////////////////////////////////////////////////
	// 次のシーケンスへ
	///////////////////////////////////////////////////
	public override void NextSequence ( int in_pageId ) {
		base.NextSequence(in_pageId);
		// The coroutine is started by its name as a string, so renaming Open breaks this call
		// without a compile error.
		StartCoroutine( "Open" );
	}
}
