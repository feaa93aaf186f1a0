/*
 * Drives page changes for this event type. After the base setup, the selected area defaults to the
 * first listed area, and the Open coroutine starts. Open requests that area's stage data only if
 * the data is not yet fetched, polls every frame until the area's isGetStageData flag becomes
 * true, and then moves to the stage-select prefab.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// イベントにおけるページ遷移（ステージ選択を含む）の管理クラス 
/// </summary>
public class Event03_PageController : ReleaseEventTypePageController
{
	public override void SetActive (EventTypeInfo.EVENT_TYPE in_eventType, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, int in_pageId = 0, int in_pageAreaId = 0, IReleaseEventTypePageMessage in_messenger = null)
	{	
		base.SetActive (in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger);

		//対象のエリアIDを先頭のエリアにする処理
		if(selectAreaId == 0)
		{
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}
		
		NextSequence(0);
	}

	private IEnumerator Open()
	{
		// ステージデータ取得処理
		if( eventTypeInfo.areaList[selectAreaId].isGetStageData == false)
		{
			getEventStageData.GetStage(OnGetEventStageEnd, (int)eventType, selectAreaId);
		}
		
		// 取得完了を待つ
		while(eventTypeInfo.areaList[selectAreaId].isGetStageData == false)
		{
			// If the flag never becomes true, this loop keeps waiting and the page transition
			// never happens.
			yield return null;
		}
		
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event03/", "HalloweenStageSelect");
		yield break;
	}
	
	/// <summary>
	/// ページ遷移の実態
	/// </summary>
	public override void NextSequence(int in_pageId)
	{
		base.NextSequence(in_pageId);
		StartCoroutine("Open");
	}
}
