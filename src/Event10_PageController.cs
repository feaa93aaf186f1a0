/*
 * Drives the page flow for one event type. SetActive registers each page id against the name of a
 * coroutine, picks the starting page and calls NextSequence. NextSequence stores the id in
 * activePageId and starts the matching coroutine by name. Each coroutine loads any data it needs,
 * swaps in the page prefab and wires a callback that calls NextSequence for the next page, so the
 * chain runs area, stage, roulette, booster, support, deck. activePageId also steers the back
 * button and the header, while selectStageInfo, selectSupportInfo, fadeObject and isBossAppear
 * carry state between pages. When a stage ends, OnStageEnded either reports that the event has
 * ended or offers a song-list reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event10_PageController : ReleaseEventTypePageController
{
	/// <summary>
	/// Values start at 1 and serve both as page ids and as keys of nextSequenceFunction, so a new
	/// page needs an entry here and a registration in SetActive.
	/// </summary>
	public enum PageType
	{
		SELECT_AREA = 1,
		SELECT_STAGE,
		ROULETTE,
		SELECT_BOOSTER,
		SELECT_SUPPORT,
		SELECT_DECK,
		BOSS_APPEAR,
		STAGE_RELOAD,
	}
	
	/// <summary>
	/// Stage that the support and deck pages are built for. In this class only
	/// CheckConfirmRouletteStage sets it, so otherwise it must be assigned through this public
	/// field before OpenSelectSupport dereferences it.
	/// </summary>
	public StageInfoBase selectStageInfo;

	/// <summary> 画像イベント順位フレーム大 </summary>
	public const string IMAGE_EVENT_RANK_FRAME_LARGE = "event_rank_frame_large.png";
	/// <summary> 画像イベント順位フレーム中 </summary>
	public const string IMAGE_EVENT_RANK_FRAME_MIDDLE = "event_rank_frame_middle.png";
	/// <summary> 画像イベント順位フレーム小 </summary>
	public const string IMAGE_EVENT_RANK_FRAME_SMALL = "event_rank_frame_small.png";
	/// <summary> 画像イベント報酬フレーム </summary>
	public const string IMAGE_EVENT_REWARD_FRAME = "event_reward_frame.png";
	/// <summary> 画像イベントヘッダートップボタン </summary>
	public const string IMAGE_EVENT_TOP_BUTTON = "top_button.png";
	/// <summary> ガチャチュートリアルボタン画像 </summary>
	public const string IMAGE_GACHA_TUTORIAL_BUTTON = "gacha_tutorial_button.png";

	/// <summary>
	/// Maps a page id to the name of the coroutine that opens it. NextSequence passes the name to
	/// StartCoroutine, so each value must match a method name exactly.
	/// </summary>
	private Dictionary<int, string> nextSequenceFunction;

	private SupportInfo selectSupportInfo;

	/// <summary>
	/// Created once by OpenRoulette and then reused. The booster and support pages fade only when
	/// it already exists.
	/// </summary>
	private GameObject fadeObject;

	/// <summary>
	/// Copied from the user's boss flag at activation. It decides where the booster and support
	/// pages go back to, and whether footer buttons stay enabled on the booster page.
	/// </summary>
	private bool isBossAppear;

	#region ReleaseEventTypePageController
	public override void SetActive(
		EventTypeInfo.EVENT_TYPE in_eventType,
		EventInfo in_eventInfo,
		EventBannerInfo in_eventBannerInfo,
		int in_pageId = 0,
		int in_pageAreaId = 0,
		IReleaseEventTypePageMessage in_messenger = null)
	{
		base.SetActive(in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger);
		
		// Rebuilt on every activation, and before NextSequence is first called, because
		// NextSequence looks the page id up here.
		nextSequenceFunction = new Dictionary<int, string>();
		nextSequenceFunction.Add((int)PageType.SELECT_AREA, "OpenSelectArea");
		nextSequenceFunction.Add((int)PageType.SELECT_STAGE, "OpenSelectStage");
		nextSequenceFunction.Add((int)PageType.SELECT_BOOSTER, "OpenSelectBooster");
		nextSequenceFunction.Add((int)PageType.ROULETTE, "OpenRoulette");
		nextSequenceFunction.Add((int)PageType.SELECT_SUPPORT, "OpenSelectSupport");
		nextSequenceFunction.Add((int)PageType.SELECT_DECK, "OpenSelectDeck");
		nextSequenceFunction.Add((int)PageType.BOSS_APPEAR, "OpenBossAppear");
		nextSequenceFunction.Add((int)PageType.STAGE_RELOAD, "StageReload");
		ObjectManager.Instance.sceneCon.TourHeader_Appear();

		// An area id of zero falls back to the first configured area, and
		// CheckConfirmRouletteStage may then replace it.
		if ( 0 == selectAreaId )
		{
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}

		// Runs before the boss check, so a pending boss overrides a confirmed roulette as the
		// start page. With both set, activePageId ends as BOSS_APPEAR.
		CheckConfirmRouletteStage();

		Event10_UserInfo userEventInfo = eventTypeInfo.userEventInfo as Event10_UserInfo;
		if ( null != userEventInfo && userEventInfo.bossAppearFlg )
		{
			activePageId = (int)PageType.BOSS_APPEAR;
			isBossAppear = userEventInfo.bossAppearFlg;
		}

		// The boss meter is added whenever Event10_UserInfo exists, and it gets the gauge and the
		// appear flag even when no boss is pending.
		if ( null != userEventInfo )
		{
			GameObject bossMeterObj = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_HeaderBossMeter", gameObject);
			Event10_HeaderBossMeter bossMeterCon = bossMeterObj.GetComponent<Event10_HeaderBossMeter>();
			bossMeterCon.SetSctive(eventBannerInfo, userEventInfo.boss_gauge, userEventInfo.bossAppearFlg);
		}

		NextSequence(activePageId);
	}

	/// <summary>
	/// Area and boss pages leave the event, stage goes to area, and deck goes to support. Support
	/// goes to booster when the shop is shown, otherwise to the boss page if a boss appeared.
	/// Booster goes back only to the boss page. Roulette does nothing.
	/// </summary>
	protected override void OnPageBackButton()
	{
		switch ( (PageType)activePageId )
		{
		case PageType.SELECT_AREA:		// エリア選択
			OnEventTypePageExit();
			break;

		case PageType.SELECT_STAGE:		// ステージ選択
			NextSequence((int)PageType.SELECT_AREA);
			break;

		case PageType.ROULETTE:			// ルーレット
			break;

		case PageType.SELECT_BOOSTER:		// ブースター選択
			if ( isBossAppear )
			{
				// 中ボスからならNEXTできないよ
				NextSequence((int)PageType.BOSS_APPEAR);
			}
			break;

		case PageType.SELECT_SUPPORT:		// サポートガチャ
			if ( eventInfo.IsDisplayBoosterShop(eventType) )
			{
				NextSequence((int)PageType.SELECT_BOOSTER);
			}
			else if ( isBossAppear )
			{
				// 中ボスからならNEXTできないよ
				NextSequence((int)PageType.BOSS_APPEAR);
			}
			break;

		case PageType.SELECT_DECK:		// デッキ選択
			NextSequence((int)PageType.SELECT_SUPPORT);
			break;

		case PageType.BOSS_APPEAR:		// ボス登場
			OnEventTypePageExit();
			break;
			
		default:
			OnEventTypePageExit();
			break;
		}
	}

	protected override void SetHeader(bool in_isActiveBackButton = true)
	{
		string title = string.Empty;

		// ページによってタイトル名が異なる
		if ( (int)PageType.SELECT_STAGE == activePageId )
		{
			// On the stage page the title is the selected area's name, so selectAreaId must be a
			// key of areaList here.
			title = eventTypeInfo.areaList[selectAreaId].area_name;
		}
		else
		{
			title = activePage.header_title;
		}

		// The booster and support cases repeat conditions that OnPageBackButton also tests, so a
		// change to one needs the other checked as well.
		bool isActiveBackButton		= false;								// 戻るボタンを使用するか
		isActiveBackButton			|= activePageId == (int)PageType.SELECT_AREA;
		isActiveBackButton			|= activePageId == (int)PageType.SELECT_STAGE;
		isActiveBackButton			|= activePageId == (int)PageType.SELECT_BOOSTER && isBossAppear;	// ボス戦以外の場合はNEXTできないので
		isActiveBackButton			|= activePageId == (int)PageType.SELECT_SUPPORT && eventInfo.IsDisplayBoosterShop(eventType);	// ボス戦以外の場合はNEXTできないので
		isActiveBackButton			|= activePageId == (int)PageType.SELECT_DECK;
		isActiveBackButton			|= activePageId == (int)PageType.BOSS_APPEAR;

		// Area, roulette and boss pages get the special header, and every other page shows the
		// normal one.
		bool isNormalHeader = true;										// 通常のヘッダーを表示するか(エリア選択画面ではできない)
		isNormalHeader				&= activePageId != (int)PageType.SELECT_AREA;
		isNormalHeader				&= activePageId != (int)PageType.ROULETTE;
		isNormalHeader				&= activePageId != (int)PageType.BOSS_APPEAR;

		callBackButton(title, "OnPageBackButton", isActiveBackButton, isNormalHeader);
	}

	public override void NextSequence(int in_pageId)
	{
		activePageId = in_pageId;
		
		// Unity's string overload of StartCoroutine runs the method with that name on this
		// component. An id missing from the dictionary throws KeyNotFoundException.
		StartCoroutine(nextSequenceFunction[activePageId]);
	}

	/// <summary>
	/// Hides the tour header and ends the current page before handing over. The controller's own
	/// eventType is forwarded, not in_eventType.
	/// </summary>
	public override void OnMoveGachaPage(EventTypeInfo.EVENT_TYPE in_eventType, int in_areaId = 0)
	{
		ObjectManager.Instance.sceneCon.TourHeader_Hide();
		if ( activePage != null )
		{
			onMoveItem_End(activePage.gameObject);
		}
		messenger.OnMoveGachaPage(eventType, in_areaId);
	}

	/// <summary>
	/// Uses the same teardown as OnMoveGachaPage, then tells the messenger that the event pages are
	/// closed.
	/// </summary>
	public override void OnEventTypePageExit()
	{
		ObjectManager.Instance.sceneCon.TourHeader_Hide();
		if ( null != activePage )
		{
			onMoveItem_End( activePage.gameObject );
		}
		messenger.OnEventTypePageExit();
	}
	#endregion ReleaseEventTypePageController

	#region Page Sequence
	/// <summary>
	/// If a roulette is confirmed and its stage is on display, the confirmed stage and area are
	/// adopted, the areaList entry is replaced with the confirmed area, and the flow starts on the
	/// roulette. Otherwise all three confirmed fields are cleared, so no later page sees a stale
	/// confirmation.
	/// </summary>
	private void CheckConfirmRouletteStage()
	{
		var userEventInfo = eventTypeInfo.userEventInfo as Event10_UserInfo;
		if ( userEventInfo.confirmedRoulette != null )
		{
			// ルーレット確定ステージだった場合、選択済み情報の組み換え
			// サーバーからは強制的に選択状態の情報が渡される事になってる
			
			if ( userEventInfo.confirmedStage != null && userEventInfo.confirmedStage.StageOnDisplay() )
			{
				selectStageInfo								= userEventInfo.confirmedStage;
				eventTypeInfo.areaList[userEventInfo.confirmedArea.event_area_id] = userEventInfo.confirmedArea;
				selectAreaId								= userEventInfo.confirmedArea.event_area_id;
				activePageId								= (int)PageType.ROULETTE;
			}
			else
			{
				userEventInfo.confirmedRoulette				= null;
				userEventInfo.confirmedArea					= null;
				userEventInfo.confirmedStage				= null;
			}
		}
	}
	
	//---------------------------------------------------------------------------
	/// <summary>
	/// エリア選択
	/// </summary>
	private IEnumerator OpenSelectArea()
	{
		// Requests area data only when it is not yet loaded, then polls the flag once per frame.
		// The page is built only after the flag turns true.
		if ( !eventTypeInfo.isGetAreaData )
		{
			getEventAreaData.GetArea(OnGetEventAreaEnd, eventInfo.event_id, (int)eventType);
		}
		
		// エリア情報を取得するまで待つ
		while ( !eventTypeInfo.isGetAreaData )
		{
			yield return null;
		}
		
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_SelectArea");

		yield break;
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// ステージ選択
	/// </summary>
	private IEnumerator OpenSelectStage()
	{
		if ( !eventTypeInfo.isGetAreaData )
		{
			getEventAreaData.GetArea(OnGetEventAreaEnd, eventInfo.event_id, (int)eventType);
		}
		
		// エリア情報を取得するまで待つ
		while ( !eventTypeInfo.isGetAreaData )
		{
			yield return null;
		}

		// Stage data is loaded per area, keyed by selectAreaId, and only after the area data
		// exists.
		if ( !eventTypeInfo.areaList[selectAreaId].isGetStageData )
		{
			getEventStageData.GetStage( OnGetEventStageEnd, (int)eventType, selectAreaId, null );
		}
		
		while ( !eventTypeInfo.areaList[selectAreaId].isGetStageData )
		{
			yield return null;
		}

		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_SelectStage");

		yield break;
	}

	/// <summary>
	/// ルーレット
	/// </summary>
	private IEnumerator OpenRoulette()
	{
		// The fade object is created on first use, and one frame is yielded before it is
		// configured.
		if ( null == fadeObject )
		{
			fadeObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventFade", gameObject);
			yield return null;
		}

		var fade			= fadeObject.GetComponent<EventFade>();
		var fadeTime		= 0.4f;
		fade.SetActive();
		fade.SetPositionZ(-600.0f);
		fade.SetDepth(60);
		// Fades to opaque over 0.4 s and waits that long, so the page swap happens behind a full
		// cover.
		fade.FadeOut(fadeTime, 0.0f, 1.0f, false);
		yield return new WaitForSeconds(fadeTime);

		ObjectManager.Instance.sceneCon.Fooder_Hide();
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_RouletteStage", false);

		
		var roulettePage = activePage as Event10_RouletteStage;
		if ( roulettePage != null )
		{
			// The fade stays opaque until the roulette page reports ready. If the new page is not
			// an Event10_RouletteStage, the wait is skipped.
			while ( !roulettePage.IsRouletteReady() )
			{
				yield return null;
			}
		}

		fade.FadeIn(fadeTime, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(fadeTime);
		// Runs only after the fade-in has finished. The booster and support pages set the wall
		// back to true before they fade.
		fade.SetWall(false);
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// ブースター選択
	/// </summary>
	private IEnumerator OpenSelectBooster()
	{
		ObjectManager.Instance.sceneCon.Fooder_Appear();
		// Footer buttons stay disabled outside the boss route, and ExecStageReload enables them
		// again.
		if ( !isBossAppear )
		{
			ObjectManager.Instance.sceneCon.DisableFooterButtons();
		}

		if ( eventInfo.IsDisplayBoosterShop(eventType) )
		{
			EventFade fade				= null;
			var fadeTime				= 0.4f;
			if ( null != fadeObject )
			{
				fade					= fadeObject.GetComponent<EventFade>();
			}
			if ( null != fade )
			{
				fade.SetWall(true);
				fade.FadeOut(fadeTime, 0.0f, 1.0f, false);
				yield return new WaitForSeconds(fadeTime);
			}

			PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/EventBooster/", "ReleaseEventBoosterSelect" , null == fade );

			ReleaseEventBoosterSelect con = activePage as ReleaseEventBoosterSelect;
			// OnSelectEventBooster is the page's completion callback and moves on to support
			// selection.
			con.SetActive(eventInfo, eventType, OnSelectEventBooster, eventInfo.boosterShopOption);
			
			if ( null != fade )
			{
				fade.FadeIn(fadeTime, 1.0f, 0.0f, true);
				yield return new WaitForSeconds(fadeTime);
			}
		}
		else
		{
			// Without a booster shop the page is skipped and support selection opens at once.
			NextSequence((int)PageType.SELECT_SUPPORT);
		}
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// サポートガチャ
	/// </summary>
	private IEnumerator OpenSelectSupport()
	{
		EventFade fade				= null;
		var fadeTime				= 0.4f;
		if ( null != fadeObject )
		{
			fade					= fadeObject.GetComponent<EventFade>();
		}
		if ( null != fade )
		{
			fade.SetWall(true);
			fade.FadeOut(fadeTime, 0.0f, 1.0f, false);
			yield return new WaitForSeconds(fadeTime);
		}

		bool isGuestPassiveSkill = eventInfo.IsUseBooster(EventBoosterInfo.BoosterType.GUEST_PASSIVE_SKILL);
		PageTransition("Prefabs/1_TourItems/new/", "13_SupportSelect", null == fade);

		var con = activePage as SupportSelect;
		// selectStageInfo supplies the attribute and stage id, and OnSelectSupport receives the
		// support the player chose.
		con.SetActive( selectStageInfo.attribute, selectStageInfo.id, string.Empty, OnSelectSupport, isGuestPassiveSkill );
		
		if ( null != fade )
		{
			fade.FadeIn(fadeTime, 1.0f, 0.0f, true);
			yield return new WaitForSeconds(fadeTime);
		}

		yield break;
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// デッキ選択
	/// </summary>
	private IEnumerator OpenSelectDeck()
	{
		PageTransition("Prefabs/1_TourItems/new/", "14_TourStart");

		var con				= activePage as TourStart;
		// The shared stage object is changed in place before it goes to TourStart.
		// selectSupportInfo must already have been set by OnSelectSupport.
		selectStageInfo.event_type	= (int)eventType;
		selectStageInfo.stage_type	= StageInfoBase.STAGE_TYPE.BOSS_RENEW;	//	クエストが常に100に来る不具合が有き修正
		con.SetActive(selectStageInfo, selectSupportInfo, selectSupportInfo.supportPoint == 10, true, true, eventInfo, OnStageEnded, eventBannerInfo );
		
		yield break;
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// ボス登場演出
	/// </summary>
	private IEnumerator OpenBossAppear()
	{
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event10/", "Event10_StageBoss");

		yield break;
	}

	private IEnumerator StageReload()
	{
		// The reload page shows nothing itself and only runs the stage-ended handling.
		OnStageEnded();
		
		yield break;
	}

	private void ExecStageReload()
	{
		// Clears the event's fetched state and enables the footer that the booster page disabled.
		// It then reopens stage selection, whose coroutine requests area and stage data again
		// whenever their loaded flags are false.
		eventInfo.ClearGetEventState();
		ObjectManager.Instance.sceneCon.ActiveFooterButtons();
		NextSequence((int)PageType.SELECT_STAGE);
	}

	#endregion Page Sequence

	#region Callback Function
	private void OnStageEnded()
	{
		// A closed event is reported to eventReceiver and no reload is offered. Otherwise an OK
		// window runs ExecStageReload once it is confirmed.
		if ( eventInfo.IsEventClose() )
		{
			eventReceiver.OnEventEnded();
			return ;
		}

		popOKWindow( "配信期間が終了しています。楽曲を更新します。", ExecStageReload );
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// ブースター選択遷移に遷移する時の処理
	/// </summary>
	private void OnSelectEventBooster()
	{
		NextSequence((int)PageType.SELECT_SUPPORT);		// サポートページ
	}

	/// <summary>
	/// サポート選択から遷移する時の処理
	/// </summary>
	private void OnSelectSupport(SupportInfo in_selectSupport)
	{
		// Stored before NextSequence because OpenSelectDeck reads selectSupportInfo.
		selectSupportInfo	= in_selectSupport;
		NextSequence((int)PageType.SELECT_DECK);		// デッキ選択ページ
	}
	#endregion Callback Function
}
