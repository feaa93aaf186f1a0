/*
 * Opens the event page. SetActive lets the base class set up state, falls back to the event's
 * first area when none was chosen, and calls NextSequence. NextSequence starts the Open coroutine,
 * which requests the area's stage data if it is missing, waits for it, then moves to the point
 * stage-select page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event02_PageController : ReleaseEventTypePageController
{
	public override void SetActive (
		EventTypeInfo.EVENT_TYPE in_eventType,
		EventInfo in_eventInfo,
		EventBannerInfo in_eventBannerInfo,
		int in_pageId = 0,
		int in_pageAreaId = 0,
		IReleaseEventTypePageMessage in_messenger = null)
	{
		base.SetActive (in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger);

		if (this.selectAreaId == 0) {
			// event_area_ids must hold at least one entry when no area was passed in.
			this.selectAreaId = eventTypeInfo.event_area_ids [0];
		}
		NextSequence (0);
	}

	IEnumerator Open ()
	{
		// ステージのデータの取得待ち
		if (!eventTypeInfo.areaList [selectAreaId].isGetStageData) {
			getEventStageData.GetStage (OnGetEventStageEnd, (int)eventType, selectAreaId);
		}
		// Polls once per frame, so the page moves on only after isGetStageData becomes true for
		// the selected area.
		while (!eventTypeInfo.areaList [selectAreaId].isGetStageData) {
			yield return null;
		}

		// ページ移動開始
		PageTransition ("Prefabs/2_TourEventItem/ReleaseEvent/Event02/", "ReleaseEventPointStageSelect", true);
	}

	public override void NextSequence (int in_pageId)
	{
		base.NextSequence (in_pageId);

		StartCoroutine ("Open");
	}
}
