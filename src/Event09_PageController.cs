/*
 * Runs the event's page flow: area select, stage select, roulette, booster, support idol and deck
 * pages, each opened by a coroutine that is looked up by page id. SetActive fills the
 * id-to-coroutine table and picks a default area. It restores a confirmed roulette if the user
 * info still holds a stage on display, then opens the starting page through NextSequence. Page
 * callbacks (booster chosen, support chosen, stage ended) each call NextSequence with the next id,
 * and OnPageBackButton sends each page to its previous one. OpenRoulette creates the fade object
 * once, and the booster and support pages reuse it for their fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event09_PageController : ReleaseEventTypePageController
{
	/// <summary>
	/// These values are both the keys of nextSequenceFunction and the values held in activePageId.
	/// A new page needs an entry here and a matching Add in SetActive, or NextSequence throws
	/// KeyNotFoundException.
	/// </summary>
	public enum PageType
	{
		SELECT_AREA = 1,		//!< エリア選択
		SELECT_STAGE = 2,		//!< ステージ選択
		ROULETTE = 3,			//!< ルーレット
		SELECT_BOOSTER = 4,		//!< ブースター選択
		SELECT_SUPPORT = 5,		//!< サポート・アイドル選択
		SELECT_DECK = 6,		//!< デッキ選択
		STAGE_RELOAD = 7,		//!< ステージ再取得
	}

	public const int MODE_2015_05_FIRST = 23;

	public const string IMAGE_EVENT_RANK_FRAME_LARGE = "event_rank_frame_large.png";
	public const string IMAGE_EVENT_RANK_FRAME_SMALL = "event_rank_frame_small.png";
	public const string IMAGE_EVENT_REWARD_FRAME = "event_reward_frame.png";
	public const string IMAGE_EVENT_TOP_BUTTON = "top_button.png";

	/// <summary>
	/// Set here from a confirmed roulette and overwritten by Event09_RouletteStage once the reels
	/// stop. OpenSelectSupport and OpenSelectDeck dereference it without a null check, so it must
	/// be set before either page opens.
	/// </summary>
	public StageInfoBase selectStageInfo;

	/// <summary>
	/// Maps a page id to the name of a private coroutine in this class. StartCoroutine(string)
	/// finds the method by name at run time, so renaming one of those methods breaks the lookup
	/// with no compile error.
	/// </summary>
	private Dictionary<int, string> nextSequenceFunction;

	/// <summary>
	/// Stored by OnSelectSupport just before OpenSelectDeck reads it.
	/// </summary>
	private SupportInfo selectSupportInfo;

	/// <summary>
	/// Created lazily in OpenRoulette and parented under this object. The booster and support pages
	/// fade only when it exists, so reaching them without passing through the roulette skips their
	/// fade.
	/// </summary>
	private GameObject fadeObject;

	//=============================
	// public
	//=============================

	/// <summary>
	/// ページコントローラーの開始
	/// </summary>
	public override void SetActive(
		EventTypeInfo.EVENT_TYPE in_eventType,
		EventInfo in_eventInfo,
		EventBannerInfo in_eventBannerInfo,
		int in_pageId = 0,
		int in_pageAreaId = 0,
		IReleaseEventTypePageMessage in_messenger = null
	)
	{
		base.SetActive(in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger);

		//----------
		// 次ページ実行コールリスト登録
		//----------
		nextSequenceFunction = new Dictionary<int, string>();
		nextSequenceFunction.Add( (int)PageType.SELECT_AREA, "OpenSelectArea" );
		nextSequenceFunction.Add( (int)PageType.SELECT_STAGE, "OpenSelectStage" );
		nextSequenceFunction.Add( (int)PageType.SELECT_BOOSTER, "OpenSelectBooster" );
		nextSequenceFunction.Add( (int)PageType.ROULETTE, "OpenRoulette" );
		nextSequenceFunction.Add( (int)PageType.SELECT_SUPPORT, "OpenSelectSupport" );
		nextSequenceFunction.Add( (int)PageType.SELECT_DECK, "OpenSelectDeck" );
		nextSequenceFunction.Add( (int)PageType.STAGE_RELOAD, "StageReload" );

		// A page area id of 0 means none was given, so the first id in event_area_ids is used; an
		// empty list would throw here.
		if( selectAreaId == 0 )
		{
			selectAreaId = eventTypeInfo.event_area_ids[0];
		}
		// Must run before NextSequence because it may replace activePageId with ROULETTE. A user
		// with a confirmed stage still on display then lands on the roulette whatever page was
		// requested.
		CheckConfirmRouletteStage();

		NextSequence( activePageId );
	}

	/// <summary>
	/// 確定済みのルーレットがあるか
	/// </summary>
	private void CheckConfirmRouletteStage()
	{
		Event09_UserInfo userInfo = eventTypeInfo.userEventInfo as Event09_UserInfo;
		if( userInfo.confirmedRoulette == null )
		{
			// No confirmed roulette, so the requested page stands.
			return;
		}
		if(	( userInfo.confirmedStage != null )
			&& ( userInfo.confirmedStage.StageOnDisplay() == true )
		)
		{
			//----------
			// ステージはまだ表示期間内
			//----------
			selectStageInfo = userInfo.confirmedStage;
			// Writes the confirmed area back into areaList under its own id, so later lookups by
			// selectAreaId find the confirmed data.
			eventTypeInfo.areaList[userInfo.confirmedArea.event_area_id] = userInfo.confirmedArea;
			selectAreaId = userInfo.confirmedArea.event_area_id;
			activePageId = (int)PageType.ROULETTE;
		}
		else
		{
			//----------
			// ステージデータがない
			// 表示期間終了している
			//----------
			userInfo.confirmedRoulette = null;
			userInfo.confirmedArea = null;
			userInfo.confirmedStage = null;
		}
	}

	/// <summary>
	/// 戻るボタンを押した
	/// </summary>
	protected override void OnPageBackButton()
	{
		// Roulette and booster have no back target, matching the disabled back button in
		// SetHeader. Support goes back to booster only when the booster shop is shown; otherwise
		// the press does nothing.
		switch( activePageId )
		{
		case (int)PageType.SELECT_AREA:
			OnEventTypePageExit();
			break;
		case (int)PageType.SELECT_STAGE:
			NextSequence( (int)PageType.SELECT_AREA );
			break;
		case (int)PageType.ROULETTE:
		case (int)PageType.SELECT_BOOSTER:
			break;
		case (int)PageType.SELECT_SUPPORT:
			if( eventInfo.IsDisplayBoosterShop( eventType ) == true )
			{
				NextSequence( (int)PageType.SELECT_BOOSTER );
			}
			break;
		case (int)PageType.SELECT_DECK:
			NextSequence( (int)PageType.SELECT_SUPPORT );
			break;
		default:
			OnEventTypePageExit();
			break;
		}
	}

	/// <summary>
	/// ヘッダーを設定する
	/// </summary>
	protected override void SetHeader( bool in_isActiveBackButton = true )
	{
		string headerTitle = string.Empty;
		if( activePageId == (int)PageType.SELECT_STAGE )
		{
			// The stage page is titled with the chosen area's name, so selectAreaId must be a key
			// of areaList here.
			headerTitle = eventTypeInfo.areaList[selectAreaId].area_name;
		}
		else
		{
			headerTitle = activePage.header_title;
		}

		//----------
		// バックボタン押せるか？
		//----------
		bool isActiveBackButton = true;
		// The button is disabled exactly where OnPageBackButton has nothing to do: roulette,
		// booster, and support without a booster shop.
		isActiveBackButton &= ( activePageId != (int)PageType.ROULETTE );
		isActiveBackButton &= ( activePageId != (int)PageType.SELECT_BOOSTER );
		isActiveBackButton &= ( ! ( ( activePageId == (int)PageType.SELECT_SUPPORT ) && ( eventInfo.IsDisplayBoosterShop( eventType ) == false ) ) );

		// Home appears everywhere except area select and the full-screen roulette.
		bool isAppearHome = true;
		isAppearHome &= ( activePageId != (int)PageType.SELECT_AREA );
		isAppearHome &= ( activePageId != (int)PageType.ROULETTE );
		callBackButton( headerTitle, "OnPageBackButton", isActiveBackButton, isAppearHome );
	}

	/// <summary>
	/// 次ページ表示
	/// </summary>
	public override void NextSequence( int in_pageId )
	{
		// activePageId is updated before the coroutine starts, so the opened page's back button
		// and header already see the new id.
		activePageId = in_pageId;
		StartCoroutine( nextSequenceFunction[activePageId] );
	}

	/// <summary>
	/// エリア選択ページ表示
	/// </summary>
	private IEnumerator OpenSelectArea()
	{
		// Area data is requested only while the flag is false. The loop then polls once per frame
		// until isGetAreaData turns true.
		if( eventTypeInfo.isGetAreaData == false )
		{
			getEventAreaData.GetArea( OnGetEventAreaEnd, eventInfo.event_id, (int)eventType );
		}
		while( eventTypeInfo.isGetAreaData == false )
		{
			yield return null;
		}

		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", "Event09_SelectArea" );
	}

	/// <summary>
	/// ステージ選択ページ表示
	/// </summary>
	private IEnumerator OpenSelectStage()
	{
		//----------
		// エリアデータの取得待ち
		//----------
		if( eventTypeInfo.isGetAreaData == false )
		{
			getEventAreaData.GetArea( OnGetEventAreaEnd, eventInfo.event_id, (int)eventType );
		}
		while( eventTypeInfo.isGetAreaData == false )
		{
			yield return null;
		}

		//----------
		// ステージデータの取得待ち
		//----------
		if( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			getEventStageData.GetStage( OnGetEventStageEnd, (int)eventType, selectAreaId );
		}
		while( eventTypeInfo.areaList[selectAreaId].isGetStageData == false )
		{
			yield return null;
		}

		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", "Event09_SelectStage" );
	}

	/// <summary>
	/// ルーレットページ表示
	/// </summary>
	private IEnumerator OpenRoulette()
	{
		if( fadeObject == null )
		{
			// Only the first roulette visit instantiates the fade and yields a frame; later visits
			// reuse the same object.
			fadeObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventFade", gameObject );
			yield return null;
		}
		EventFade fade = fadeObject.GetComponent<EventFade>();
		float fadeTime = 0.4f;
		fade.SetActive();
		fade.SetPositionZ( -600.0f );
		fade.SetDepth( 60 );
		fade.FadeOut( fadeTime, 0.0f, 1.0f, false );
		// The wait equals fadeTime (0.4 s), so the header, footer and page are swapped only after
		// the fade-out has run.
		yield return new WaitForSeconds( fadeTime );

		// Hidden for the full-screen roulette; OpenSelectBooster shows them again.
		ObjectManager.Instance.sceneCon.Header_Hide();
		ObjectManager.Instance.sceneCon.Fooder_Hide();
		PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", "Event09_RouletteStage", false );

		//----------
		// ルーレットの準備待ち
		//----------
		Event09_RouletteStage roulettePage = activePage as Event09_RouletteStage;
		// If the new page is not an Event09_RouletteStage, the coroutine fades back in without
		// waiting.
		if( roulettePage != null )
		{
			while( roulettePage.IsRouletteReady() == false )
			{
				yield return null;
			}
		}

		fade.FadeIn( fadeTime, 1.0f, 0.0f, false );
		yield return new WaitForSeconds( fadeTime );
		// The wall is lowered once the fade-in ends; the booster and support pages raise it again
		// before their own fade-outs.
		fade.SetWall( false );
	}

	/// <summary>
	/// ブースター選択表示
	/// </summary>
	private IEnumerator OpenSelectBooster()
	{
		ObjectManager.Instance.sceneCon.Header_Appear();
		ObjectManager.Instance.sceneCon.Fooder_Appear();
		ObjectManager.Instance.sceneCon.DisableFooterButtons();

		// Without a booster shop, this page forwards straight to support selection.
		if( eventInfo.IsDisplayBoosterShop( eventType ) == true )
		{
			//----------
			// ブースター選択演出
			//----------
			EventFade fade = null;
			float fadeTime = 0.4f;
			if( fadeObject != null )
			{
				fade = fadeObject.GetComponent<EventFade>();
			}
			if( fade != null )
			{
				fade.SetWall( true );
				fade.FadeOut( fadeTime, 0.0f, 1.0f, false );
				yield return new WaitForSeconds( fadeTime );
			}

			//----------
			// ブースター購入オプション設定
			//----------
			eventInfo.boosterShopOption = new ReleaseEventBoosterSelect.ShopOption();
			// open_type 2 is the same value Event09_SelectArea places with its extra grid; here it
			// marks the shop option as a special challenge area.
			if( eventTypeInfo.areaList[selectAreaId].open_type == 2 )
			{
				eventInfo.boosterShopOption.isSpChallengeArea = true;
			}

			//----------
			// ブースター選択表示
			//----------
			PageTransition( "Prefabs/2_TourEventItem/ReleaseEvent/EventBooster/", typeof( ReleaseEventBoosterSelect ).ToString(), fade == null );

			//----------
			// ブースター選択設定
			//----------
			ReleaseEventBoosterSelect boosterSelect = activePage as ReleaseEventBoosterSelect;
			// OnSelectEventBooster is called back with the chosen booster and moves the flow on to
			// support selection.
			boosterSelect.SetActive(
				eventInfo,
				eventType,
				OnSelectEventBooster,
				eventInfo.boosterShopOption
			);

			if( fade != null )
			{
				fade.FadeIn( fadeTime, 1.0f, 0.0f, true );
				yield return new WaitForSeconds( fadeTime );
			}
		}
		else
		{
			//----------
			// サポートアイドルの表示
			//----------
			NextSequence( (int)PageType.SELECT_SUPPORT );
		}
	}

	/// <summary>
	/// サポート・アイドル選択ページ表示
	/// </summary>
	private IEnumerator OpenSelectSupport()
	{
		//----------
		// ダイアログ設定
		//----------
		EventFade fade = null;
		float fadeTime = 0.4f;
		if( fadeObject != null )
		{
			fade = fadeObject.GetComponent<EventFade>();
		}
		if( fade != null )
		{
			fade.SetWall( true );
			fade.FadeOut( fadeTime, 0.0f, 1.0f, false );
			yield return new WaitForSeconds( fadeTime );
		}

		//----------
		// ブースター「ゲスト固有スキル変更」を使用したかどうか
		//----------
		bool isGuestPassiveSkill = eventInfo.IsUseBooster( EventBoosterInfo.BoosterType.GUEST_PASSIVE_SKILL );

		//----------
		// サポート・アイドル選択表示
		//----------
		PageTransition( "Prefabs/1_TourItems/new/", "13_SupportSelect", fade == null );

		//----------
		// サポート・アイドル選択設定
		//----------
		SupportSelect supportSelect = activePage as SupportSelect;
		// Filters by the stage's attribute and id, which Event09_RouletteStage wrote into
		// selectStageInfo. OnSelectSupport receives the chosen idol.
		supportSelect.SetActive(
			selectStageInfo.attribute,
			selectStageInfo.id,
			string.Empty,
			OnSelectSupport,
			isGuestPassiveSkill
		);

		if( fade != null )
		{
			fade.FadeIn( fadeTime, 1.0f, 0.0f, true );
			yield return new WaitForSeconds( fadeTime );
		}
	}

	/// <summary>
	/// デッキ選択ページ表示
	/// </summary>
	private IEnumerator OpenSelectDeck()
	{
		//----------
		// デッキ選択ページ表示
		//----------
		PageTransition( "Prefabs/1_TourItems/new/", "14_TourStart" );

		//----------
		// デッキ選択ページ設定
		//----------
		TourStart tourStart = activePage as TourStart;
		// Stamps the shared selectStageInfo with this event type and POINT_RENEW before it goes to
		// TourStart.
		selectStageInfo.event_type = (int)eventType;
		selectStageInfo.stage_type = StageInfoBase.STAGE_TYPE.POINT_RENEW;
		// The third argument is true only when the support's supportPoint is exactly 10.
		// OnStageEnded is handed over as the end-of-stage callback.
		tourStart.SetActive(
			selectStageInfo,
			selectSupportInfo,
			selectSupportInfo.supportPoint == 10,
			true,
			true,
			eventInfo,
			OnStageEnded,
			eventBannerInfo
		);
		yield break;
	}

	/// <summary>
	/// ステージを再取得
	/// </summary>
	private IEnumerator StageReload()
	{
		// The reload page does nothing of its own and runs the end-of-stage check at once.
		OnStageEnded();
		yield break;
	}

	/// <summary>
	/// ステージの再取得を実行
	/// </summary>
	private void ExecStageReload()
	{
		// Clears the event's fetch state and re-enables the footer buttons that OpenSelectBooster
		// disabled, then returns to stage select.
		eventInfo.ClearGetEventState();
		ObjectManager.Instance.sceneCon.ActiveFooterButtons();
		NextSequence( (int)PageType.SELECT_STAGE );
	}

	/// <summary>
	/// ステージ終了した
	/// </summary>
	private void OnStageEnded()
	{
		// When IsEventClose returns true, the receiver handles the event ending. Otherwise a popup
		// is shown, and its OK button runs ExecStageReload.
		if( eventInfo.IsEventClose() == true )
		{
			eventReceiver.OnEventEnded();
		}
		else
		{
			popOKWindow( "配信期間が終了しています。楽曲を更新します。", ExecStageReload );
		}
	}

	/// <summary>
	/// ブースターを選択した
	/// </summary>
	private void OnSelectEventBooster()
	{
		NextSequence( (int)PageType.SELECT_SUPPORT );
	}
	/// <summary>
	/// サポート・アイドルを選択した
	/// </summary>
	private void OnSelectSupport( SupportInfo in_selectSupport )
	{
		selectSupportInfo = in_selectSupport;
		NextSequence( (int)PageType.SELECT_DECK );
	}
}
