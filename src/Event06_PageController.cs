/*
 * Runs the area-select and stage-select pages of a release-type event. SetActive defaults the
 * selected area to the first of event_area_ids, marks the controller as freshly opened and calls
 * NextSequence, which starts the coroutine for the active page by its method name. Each coroutine
 * requests area or stage data only when it is not yet fetched, then polls every frame until the
 * fetched flag turns true before it swaps pages. isFirstOpen is cleared once either page is shown,
 * so the area-open effects in OpenSelectStage play only for stage pages reached after the first
 * page.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// クリスマスイベント ページコントローラー.
/// </summary>
public class Event06_PageController : ReleaseEventTypePageController
{
	/// <summary>
	/// 遷移シーケンスが行うページタイプ.
	/// </summary>
	public enum PageType
	{
		SELECT_AREA = 1,		/// エリア選択.
		SELECT_STAGE = 2,		/// ステージ選択.
	}

	public const string IMAGE_EVENT_RANK_FRAME_LARGE	= "event_rank_frame_large.png";	/// ランクフレーム大.
	public const string IMAGE_EVENT_RANK_FRAME_SMALL	= "event_rank_frame_small.png";	/// ランクフレーム小.
	public const string IMAGE_EVENT_REWARD_FRAME		= "event_reward_frame.png";		/// 報酬表示フレーム.
	public const string IMAGE_EVENT_TOP_BUTTON			= "top_button.png";				/// TOPページで表示するバナー.

	// IDの定数
	public const int MODE_CHRISTMAS_01					= 7;		/// クリスマス01.
	public const int MODE_CHRISTMAS_02					= 8;		/// クリスマス02.
	public const int MODE_NEW_YEAR_01					= 11;		/// お正月01.
	public const int MODE_NEW_YEAR_02					= 12;		/// お正月02.
	public const int MODE_VALENTINE						= 13;		/// バレンタイン.
	public const int MODE_WHITE_DAY						= 15;		/// ホワイトデー.
	public const int MODE_2015_04_FIRST					= 20;		/// 2015年4月前半.

	/// <summary>
	/// 初回起動時フラグ.
	/// </summary>
	private bool	isFirstOpen;

	/// <summary>
	/// エリア選択/ステージの選択.
	/// </summary>
	/// <param name="in_eventType">In_event type.</param>
	/// <param name="in_eventInfo">In_event info.</param>
	/// <param name="in_eventBannerInfo">In_event banner info.</param>
	/// <param name="in_pageId">In_page identifier.</param>
	/// <param name="in_pageAreaId">In_page area identifier.</param>
	public override void SetActive(
		EventTypeInfo.EVENT_TYPE		in_eventType,
		EventInfo						in_eventInfo,
		EventBannerInfo					in_eventBannerInfo,
		int								in_pageId = 0,
		int								in_pageAreaId = 0,
		IReleaseEventTypePageMessage	in_messenger = null
	)
	{
		// selectAreaId, eventTypeInfo and activePageId are all read after this call, so the base
		// setup has to run first.
		base.SetActive( in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger );

		// １つ目のエリアが初期値
		if( selectAreaId == 0 )
		{
			// Zero means no area was given, so the first area id is used; an empty event_area_ids
			// throws here.
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}

		// While this is true, OpenSelectStage skips the select and open effects and passes true to
		// PageTransition.
		isFirstOpen = true;

		// 指定されたページから開始する
		NextSequence( activePageId );
	}

	/// <summary>
	/// ページ戻るボタンが押されたかのコールバック.
	/// </summary>
	protected override void OnPageBackButton()
	{
		// The stage page steps back to the area page; the area page and any other id leave the
		// event pages.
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


	/// <summary>
	/// ヘッダー表示をセットする.
	/// </summary>
	/// <param name="in_isActiveBackButton">戻るボタンが有効かフラグ.</param>
	protected override void SetHeader( bool in_isActiveBackButton = true )
	{
		string buffTitle = string.Empty;

		// エリアごとのバナー画像を表示する場所
		if(  activePageId == (int)PageType.SELECT_STAGE ){
			// The stage page titles itself with the selected area's name; areaList is indexed
			// without a key check, so selectAreaId must be present.
			buffTitle	= eventTypeInfo.areaList[selectAreaId].area_name;
		}
		else
		{
			buffTitle = activePage.header_title;
		}

		callBackButton( buffTitle, "OnPageBackButton", in_isActiveBackButton, isActiveMenuButton:true );
	}

	/// <summary>
	/// イベントシーケンスにおけるアクティブページを変更するメソッド.
	/// </summary>
	/// <param name="in_pageId">変更する先のページID.</param>
	public override void NextSequence( int in_pageId )
	{
		// The switch reads activePageId after the base call; an id other than the two page types
		// starts no coroutine.
		base.NextSequence( in_pageId );

		switch( activePageId )
		{
			case (int)PageType.SELECT_AREA:
				// The string form of StartCoroutine finds the method by name, so renaming
				// OpenSelectArea or OpenSelectStage stops these pages from opening without a
				// compile error.
				StartCoroutine( "OpenSelectArea" );
				break;

			case (int)PageType.SELECT_STAGE:
				StartCoroutine( "OpenSelectStage" );
				break;
		}
	}

	/// <summary>
	/// 選択可能なエリアを開く.
	/// </summary>
	/// <returns>The select area.</returns>
	private IEnumerator OpenSelectArea()
	{
		// The request is sent only once, but the loop below waits in either case, including when
		// an earlier request is still pending.
		if( eventTypeInfo.isGetAreaData == false )
		{
			// エリアデータを取得する
			getEventAreaData.GetArea( OnGetEventAreaEnd, eventInfo.event_id, (int)eventType );
		}

		while( eventTypeInfo.isGetAreaData == false )
		{
			// Waits one frame, then checks the flag again.
			yield return null;
		}

		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event06/", "Event06_AreaSelect" );

		// From here on, opening a stage page plays the area effects.
		isFirstOpen = false;

		yield break;
	}

	/// <summary>
	/// 指定したエリアのステージ選択へ遷移する.
	/// </summary>
	/// <returns>The select stage.</returns>
	private IEnumerator OpenSelectStage()
	{
		GameObject effectObject = null;
		// Stage data is kept per area, so each area is fetched the first time it is opened.
		if( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			// ステージデータを取得する
			getEventStageData.GetStage( OnGetEventStageEnd, (int)eventType, selectAreaId, null );
		}

		while( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			yield return null;
		}

		// Runs only when the area page came first; activePage is then expected to be an
		// Event06_AreaSelect.
		if( isFirstOpen == false )
		{
			// エリアを選択するエフェクト
			( activePage as Event06_AreaSelect ).SelectAreaEffect();
			// Waits 0.15 seconds after the select effect starts, before the open effect is
			// spawned.
			yield return new WaitForSeconds( 0.15f );

			// The effect is parented to this controller, and the scale tween's duration is waited
			// out before the page changes.
			effectObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event06/", "Event06_AreaOpenEffect", gameObject );
			if( effectObject != null )
			{
				TweenScale tween = effectObject.GetComponent<TweenScale>();
				tween.enabled = true;
				yield return new WaitForSeconds( tween.duration );
			}

		}

		// isFirstOpen is passed through, so the first page shown transitions differently from
		// later ones.
		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event06/", Event06_StageSelect.PREFAB_NAME, isFirstOpen );

		// After the new page is placed, the effect fades out with its TweenAlpha, and that
		// duration is waited out too.
		if( isFirstOpen == false && effectObject != null )
		{
			TweenAlpha tween = effectObject.GetComponent<TweenAlpha>();
			tween.enabled = true;
			yield return new WaitForSeconds( tween.duration );
		}

		if( effectObject != null )
		{
			// Destroyed only after both tweens have finished.
			Utility.DestroyObj( effectObject );
		}
		// Also cleared here for the case where the stage page was the first page shown.
		isFirstOpen = false;
		yield break;
	}
}
