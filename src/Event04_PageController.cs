/*
 * Runs the two-page flow of this event, area selection and stage selection, as coroutines started
 * from NextSequence. Each page waits until its data has been fetched, then swaps in its prefab.
 * isFirstOpen marks a page opened straight from SetActive, which skips the door and open effects.
 * selectAreaId must be a key of areaList whenever the stage page or its header is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event04_PageController : ReleaseEventTypePageController
{
	public enum PageType
	{
		SELECT_AREA	= 1,
		SELECT_STAGE	= 2,
	}

	private bool isFirstOpen = false;

	public override void SetActive( EventTypeInfo.EVENT_TYPE in_eventType , EventInfo in_eventInfo , EventBannerInfo in_eventBannerInfo , int in_pageId = 0 , int in_pageAreaId = 0 , IReleaseEventTypePageMessage in_messenger = null )
	{
		base.SetActive( in_eventType , in_eventInfo , in_eventBannerInfo , in_pageId , in_pageAreaId , in_messenger );
		// An area id of zero falls back to the first id in event_area_ids.
		if( selectAreaId == 0 )
		{
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}

		isFirstOpen = true;
		NextSequence( activePageId );
	}
	#region ヘッダー操作

	protected override void OnPageBackButton()
	{
		// Back from stage selection returns to area selection; from any other page it leaves the
		// event.
		switch( activePageId )
		{
			case (int)PageType.SELECT_AREA:
				OnEventTypePageExit();
				break;
			case (int)PageType.SELECT_STAGE:
				NextSequence( (int)PageType.SELECT_AREA );
				break;
			default:
				OnEventTypePageExit();
				break;
		}
	}

	protected override void SetHeader( bool in_isActiveBackButton = true )
	{
		string headerTitle = string.Empty;
		if( activePageId == (int)PageType.SELECT_STAGE )
		{
			headerTitle = eventTypeInfo.areaList[selectAreaId].area_name;
		}
		else
		{
			headerTitle = activePage.header_title;
		}
		callBackButton( headerTitle , "OnPageBackButton" , in_isActiveBackButton , true );
	}

	#endregion

	#region シーケンス

	IEnumerator OpenSelectArea()
	{
		if( eventTypeInfo.isGetAreaData == false )
		{
			// Requests area data only if it is missing, then polls each frame until the flag is
			// set, whether by this request or an earlier one.
			getEventAreaData.GetArea( OnGetEventAreaEnd , eventInfo.event_id , (int)eventType );
		}
		while( eventTypeInfo.isGetAreaData == false )
		{
			yield return null;
		}
		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_AreaSelect" );
		isFirstOpen = false;
	}

	IEnumerator OpenSelectStage()
	{
		GameObject effectObject = null;
		if( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			getEventStageData.GetStage( OnGetEventStageEnd , (int)eventType , selectAreaId );
		}
		while( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			yield return null;
		}
		// When arriving from the area page, the active page must be Event04_AreaSelect: the door
		// opens, then after 0.15 seconds an effect at (50, 50, -1) scales in for its tween
		// duration.
		if( isFirstOpen == false )
		{
			(activePage as Event04_AreaSelect).SelectAreaEffect();
			yield return new WaitForSeconds( 0.15f );
			effectObject  = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_AreaOpenEffect" , gameObject );
			effectObject.transform.localPosition = new Vector3( 50f , 50f , -1f );
			if( effectObject != null )
			{
				TweenScale effect = effectObject.GetComponent<TweenScale>();
				effect.enabled = true;
				yield return new WaitForSeconds( effect.duration );
			}
		}
		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_StageSelect" , isFirstOpen );
		// The new page appears under the effect, which then fades out and is destroyed.
		if( isFirstOpen == false && effectObject != null )
		{
			TweenAlpha effect = effectObject.GetComponent<TweenAlpha>();
			effect.enabled = true;
			yield return new WaitForSeconds( effect.duration );
		}
		if( effectObject != null )
		{
			Utility.DestroyObj( effectObject );
		}
		isFirstOpen = false;
	}

	public override void NextSequence( int in_pageId )
	{
		base.NextSequence( in_pageId );
		// Reads activePageId after base.NextSequence and starts each coroutine by its method name.
		switch( activePageId )
		{
			case (int)PageType.SELECT_AREA:
				StartCoroutine( "OpenSelectArea" );
				break;
			case (int)PageType.SELECT_STAGE:
				StartCoroutine( "OpenSelectStage" );
				break;
		}
	}

	#endregion

}
