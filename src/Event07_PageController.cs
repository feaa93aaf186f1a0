/*
 * Runs the area-select and stage-select pages of a season event that can switch to a boss stage.
 * SetActive maps each page id to the name of its opening coroutine, defaults the selected area to
 * the first id and starts at the given page. While bossAppearFlg is set, NextSequence always opens
 * the stage page, OpenSelectStage skips the stage data fetch and loads the boss prefab, the header
 * keeps the page title, and back leaves the event. PageTransition moves the old and new page
 * objects together, marks the old page as ended and refreshes the header.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// シーズンイベント ページコントローラー.
/// </summary>
public class Event07_PageController : ReleaseEventTypePageController
{
	/// <summary>
	/// 遷移シーケンスが行うページタイプ.
	/// </summary>
	public enum PageType
	{
		SELECT_AREA = 1,		/// エリア選択.
		SELECT_STAGE = 2,		/// ステージ選択.
	}

	public const string IMAGE_EVENT_RANK_FRAME_LARGE	= "event_rank_frame_large.png";		// ランクフレーム大.
	public const string IMAGE_EVENT_RANK_FRAME_MIDDLE	= "event_rank_frame_middle.png";	// ランクフレーム中.
	public const string IMAGE_EVENT_RANK_FRAME_SMALL	= "event_rank_frame_small.png";		// ランクフレーム小.
	public const string IMAGE_EVENT_TOP_BUTTON			= "top_button.png";					// TOPページで表示するバナー.
	public const string IMAGE_GACHA_TUTORIAL_BUTTON		= "gacha_tutorial_button.png";		// チュートリアルガチャボタン.

	// エリアデータで利用.
	public const string IMAGE_AREA_BANNER_ = "area_banner_";	// エリア演出で利用する、エリアBNR背景.


	// 通信終わりに呼び出すメソッド.
	private Dictionary<int, string> nextSequenceFunction;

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
		base.SetActive( in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger );

		// Rebuilt on each SetActive; NextSequence looks up ids here, so an id without an entry
		// throws KeyNotFoundException.
		nextSequenceFunction = new Dictionary<int, string>();
		nextSequenceFunction.Add( (int)PageType.SELECT_AREA, "OpenSelectArea" );
		nextSequenceFunction.Add( (int)PageType.SELECT_STAGE, "OpenSelectStage" );
		// 1つ目のエリアが初期値
		if( selectAreaId == 0 )
		{
			// Zero means no area was given; an empty event_area_ids throws here.
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}

		// 指定されたページから開始する
		NextSequence( in_pageId );
	}

	/// <summary>
	/// ヘッダー表示をセットする.
	/// </summary>
	/// <param name="in_isActiveBackButton">戻るボタンが有効かフラグ.</param>
	protected override void SetHeader( bool in_isActiveBackButton = true )
	{
		// Default title; it is replaced by the area name only on a non-boss stage page whose area
		// exists.
		string buffTitle = activePage.header_title;

		// エリアごとのバナー画像を表示する場所
		if( activePageId == (int)PageType.SELECT_STAGE && eventInfo.bossAppearFlg == false )
		{
			if( eventTypeInfo.areaList.ContainsKey( selectAreaId ) == true )
			{
				EventAreaInfo fitArea = eventTypeInfo.areaList[ selectAreaId ];
				buffTitle	= fitArea.area_name;
			}
		}
		if( activePage != null )
		{
			callBackButton( buffTitle, "OnPageBackButton", in_isActiveBackButton, isActiveMenuButton:true );
		}
	}

	/// <summary>
	/// ページ戻るボタンが押されたかのコールバック.
	/// </summary>
	protected override void OnPageBackButton()
	{
		switch( activePageId )
		{
			case (int)PageType.SELECT_AREA:
				OnEventTypePageExit();
				break;
			
			// With a boss showing, the area page is never reached, so back leaves the event.
			case (int)PageType.SELECT_STAGE:
				// ボスが出現している場合は、一つ前のページの存在しない.
				if( eventInfo.bossAppearFlg == true )
				{
					OnEventTypePageExit();
				}
				else
				{
					NextSequence( (int)PageType.SELECT_AREA );
				}
				break;

			default:
				OnEventTypePageExit();
				break;
		}
	}

	/// <summary>
	/// イベントシーケンスにおけるアクティブページを変更するメソッド.
	/// </summary>
	/// <param name="in_pageId">変更する先のページID.</param>
	public override void NextSequence( int in_pageId )
	{
		// The base NextSequence is not called; this override sets activePageId itself and may
		// replace it.
		activePageId = in_pageId;
		// ボスが出現している場合は、ステージ選択ページへ.
		if( eventInfo.bossAppearFlg == true )
		{
			activePageId = (int)PageType.SELECT_STAGE;
		}

		// ページを変更.
		StartCoroutine( nextSequenceFunction[activePageId] );
	}

	/// <summary>
	/// ページ遷移を行う共用関数.
	/// </summary>
	/// <param name="in_prefabPath">対象のページが格納されているパス.</param>
	/// <param name="in_prefabName">対象のページプレハブ名.</param>
	private void PageTransition( string in_prefabPath, string in_prefabName )
	{
		// IEnumeratorが複数箇所で利用するため段階キャッシュしておいて破壊.
		common_Controller fitActivePage = null;
		// The current page is captured before the new one is created, so both can be moved as a
		// pair.
		common_Controller fitNextPage	= null;
		fitActivePage = activePage;
		fitNextPage	= CreatePageObject( in_prefabPath, in_prefabName );

		// 移動対象のオブジェクトを取得しとく.
		GameObject nextPageItems = ( fitNextPage != null )?fitNextPage.gameObject:null;
		GameObject activePageIems = ( fitActivePage != null )?fitActivePage.gameObject:null;
		// Both objects are moved together; the old page is then flagged to end.
		onMoveItems_StartMove( nextPageItems, oldPageItems:activePageIems );

		if( fitActivePage != null )
		{
			fitActivePage.setEndFlg( true );
		}

		// The header is set last, after the new page has been created.
		SetHeader();
	}

	/// <summary>
	/// 選択可能なエリアを開く.
	/// </summary>
	/// <returns>The select area.</returns>
	private IEnumerator OpenSelectArea()
	{
		if( eventTypeInfo.isGetAreaData == false )
		{
			// エリアデータを取得する
			getEventAreaData.GetArea( OnGetEventAreaEnd, eventInfo.event_id, (int)eventType );
		}

		while( eventTypeInfo.isGetAreaData == false )
		{
			yield return null;
		}

		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event07/", Event07_AreaSelect.PREFAB_NAME );

		yield break;
	}

	/// <summary>
	/// 指定したエリアのステージ選択へ遷移する.
	/// </summary>
	/// <returns>The select stage.</returns>
	private IEnumerator OpenSelectStage()
	{
		// The boss page needs no area's stage data, so the fetch and wait are skipped.
		if( eventInfo.bossAppearFlg == false )
		{
			if( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
			{
				// ステージデータを取得する
				getEventStageData.GetStage( OnGetEventStageEnd, (int)eventType, selectAreaId, null );
			}

			while( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
			{
				yield return null;
			}
		}

		string prefabName = "Event07_StageSelect";
		if( eventInfo.bossAppearFlg == true )
		{
			// The boss page replaces the normal stage page while a boss is showing.
			prefabName = "Event07_StageBoss";
		}

		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event07/", prefabName );

		yield break;
	}
}
