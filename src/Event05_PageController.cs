/*
 * Runs the page flow of a panel-sheet event. It fetches the top data and shows the tutorial once,
 * then moves between the panel home, stage select, support select, deck select, roulette and close
 * pages. NextSequence starts the open coroutine for the new page id, and each coroutine swaps
 * prefabs through PageTransition. Shared state passes between steps: the home page sets
 * selectPanelPieceInfo, support select sets selectSupportInfo, OnGetRouletteStageEnd fills
 * roulette, and OnBeforeExecGame stores the game-start continuation that OnStopRoulette later
 * invokes. For roulette pieces, the roulette stage data must arrive before support select opens,
 * and the deck page is kept alive while the roulette plays.
 */
using System;
using System.Collections;
using UnityEngine;

public class Event05_PageController : ReleaseEventTypePageController, IRouletteStop
{
	/// <summary>
	/// Values are the page ids stored in activePageId and passed to NextSequence.
	/// </summary>
	public enum PageType
	{
		PANEL_HOME = 1,
		SELECT_STAGE = 2,
		SELECT_SUPPORT = 3,
		SELECT_DECK = 4,
		ROULETTE = 5,
		CLOSE_PAGE = 6
	}

	public EventPanelPieceData selectPanelPieceInfo;

	public SupportInfo selectSupportInfo;

	public GetReleaseEventRouletteStage getEventRouletteStage;

	/// <summary>
	/// Deck select page kept alive behind the roulette so the held game start can still resume from
	/// it; OnReturnSelectStage destroys it.
	/// </summary>
	private common_Controller deckSelectPage;

	/// <summary>
	/// Null until OnGetRouletteStageEnd assigns it; OpenFriendSelect waits on that, and
	/// OnReturnSelectStage clears it so the next entry fetches again.
	/// </summary>
	private RouletteTextData roulette;

	/// <summary>
	/// Continuation handed to OnBeforeExecGame by the deck page; OnStopRoulette invokes it once the
	/// roulette has stopped.
	/// </summary>
	private Action execGameResume;

	public const string IMAGE_EVENT_RANK_FRAME_SMALL = "event_rank_frame_small.png";

	/// <summary>
	/// The getter is private, so callers must set this before OnEventTypePageExit runs, which
	/// invokes it.
	/// </summary>
	public Action<GameObject, bool> onCallbackPageExit
	{
		private get;
		set;
	}

	public override void SetActive(EventTypeInfo.EVENT_TYPE in_eventType, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo, int in_pageId = 0, int in_pageAreaId = 0, IReleaseEventTypePageMessage in_messenger = null)
	{
		base.SetActive(in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId, in_messenger);
		// The roulette fetcher is created only once, as a child of this object, and reused on
		// later activations.
		if (getEventRouletteStage == null)
		{
			GameObject gameObject = new GameObject("GetEventRouletteStage");
			setParent_Object(base.gameObject.transform, gameObject.transform);
			getEventRouletteStage = gameObject.AddComponent<GetReleaseEventRouletteStage>();
		}
		OpenTopScene();
	}

	private void OpenTopScene(bool in_isUpdate = false)
	{
		getEventData.GetEventTopOpen(eventBannerInfo, OnGetTopOpenEnd, in_isUpdate);
	}

	protected override void SetHeader(bool in_isActiveBackButton = true)
	{
		// The XOR flips the back-button flag on the roulette page, so the default true turns the
		// button off there; the second flag is true only on the support, deck and roulette pages.
		bool flag = in_isActiveBackButton;
		bool flag2 = true;
		flag ^= activePageId == (int)PageType.ROULETTE;
		flag2 &= activePageId != (int)PageType.PANEL_HOME;
		flag2 &= activePageId != (int)PageType.CLOSE_PAGE;
		flag2 &= activePageId != (int)PageType.SELECT_STAGE;
		if (activePage != null)
		{
			base.callBackButton(activePage.header_title, "OnPageBackButton", flag, flag2);
		}
	}

	protected override void OnPageBackButton()
	{
		// The roulette page has no case here, so back does nothing while it plays.
		switch (activePageId)
		{
		case (int)PageType.PANEL_HOME:
		case (int)PageType.CLOSE_PAGE:
			OnEventTypePageExit();
			break;
		case (int)PageType.SELECT_STAGE:
			NextSequence((int)PageType.PANEL_HOME);
			break;
		case (int)PageType.SELECT_SUPPORT:
			OnReturnSelectStage();
			break;
		case (int)PageType.SELECT_DECK:
			NextSequence((int)PageType.SELECT_SUPPORT);
			break;
		}
	}

	/// <summary>
	/// With in_isActiveMove the old page plays its end move and the new one its start move. Without
	/// it no move runs and the old page is destroyed at once, except when leaving deck select for a
	/// roulette piece; then it is parked in deckSelectPage. The header is refreshed for the new
	/// page either way.
	/// </summary>
	protected override common_Controller PageTransition(string in_prefabPath, string in_prefabName, bool in_isActiveMove = true)
	{
		common_Controller beforePage = null;
		common_Controller nextPage = null;
		if (activePage != null)
		{
			beforePage = activePage;
		}
		nextPage = CreatePageObject(in_prefabPath, in_prefabName);
		if (in_isActiveMove)
		{
			if (beforePage != null)
			{
				onMoveItem_End(beforePage.gameObject);
				beforePage.setEndFlg(true);
			}
			if (nextPage != null)
			{
				onMoveItem_Start(nextPage.gameObject);
			}
		}
		else if (beforePage != null)
		{
			if (beforePageId == (int)PageType.SELECT_DECK && selectPanelPieceInfo.IsUseRoulette())
			{
				deckSelectPage = beforePage;
			}
			else
			{
				beforePage.setEndFlg(true);
				Utility.DestroyObj(beforePage.gameObject);
			}
		}
		SetHeader(true);
		return nextPage;
	}

	private IEnumerator OpenPanelHome()
	{
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event05/", "Event05_PanelHome");
		yield break;
	}

	private IEnumerator OpenEventClosePage()
	{
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event05/", "Event05_ClosePage");
		yield break;
	}

	private IEnumerator OpenStageSelect()
	{
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event05/", "Event05_StageSelect");
		yield break;
	}

	private IEnumerator OpenFriendSelect()
	{
		// For a roulette piece the stage is requested first, and the loop yields one frame at a
		// time until OnGetRouletteStageEnd assigns roulette. That callback also rewrites
		// stageInfo.attribute, which the support page below receives.
		bool isRoulette = false;
		isRoulette = selectPanelPieceInfo.IsUseRoulette();
		if (roulette == null && isRoulette)
		{
			getEventRouletteStage.GetRouletteStage(OnGetRouletteStageEnd, (int)eventType, selectPanelPieceInfo.panel_piece_id);
			while (roulette == null)
			{
				yield return null;
			}
		}
		ReleaseEventStageInfo stageInfo = selectPanelPieceInfo.stageInfo;
		PageTransition("Prefabs/1_TourItems/new/", "13_SupportSelect");
		SupportSelect supportSelect = activePage as SupportSelect;
		supportSelect.SetActive(stageInfo.attribute, stageInfo.id, string.Empty, OnSelectSupport, false);
	}

	private IEnumerator OpenDeckSelect()
	{
		PageTransition("Prefabs/1_TourItems/new/", "14_TourStart");
		TourStart tourStart = activePage as TourStart;
		// Tags the stage as a panel-event stage and records the piece id in SelectStageData before
		// the deck page starts a game.
		selectPanelPieceInfo.stageInfo.stage_type = StageInfoBase.STAGE_TYPE.PANEL_EVENT;
		selectPanelPieceInfo.stageInfo.event_type = eventType;
		SelectStageData.panelPieceId = selectPanelPieceInfo.panel_piece_id;
		// Only roulette pieces pass OnBeforeExecGame, so their game start is held until the
		// roulette runs. The third argument is true when supportPoint equals 10.
		if (selectPanelPieceInfo.IsUseRoulette())
		{
			tourStart.SetActive(selectPanelPieceInfo.stageInfo, selectSupportInfo, selectSupportInfo.supportPoint == 10, true, true, eventInfo, CheckStageEndDate, eventBannerInfo, OnBeforeExecGame);
		}
		else
		{
			tourStart.SetActive(selectPanelPieceInfo.stageInfo, selectSupportInfo, selectSupportInfo.supportPoint == 10, true, true, eventInfo, CheckStageEndDate, eventBannerInfo);
		}
		yield break;
	}

	/// <summary>
	/// Puts a fade overlay in front and waits one frame before using it. It fades out for 0.4 s,
	/// then swaps to the roulette page without move animations, which keeps the deck page. Once the
	/// page reports ready it plays, and the overlay fades back in over 0.7 s.
	/// </summary>
	private IEnumerator OpenRoulettePage()
	{
		GameObject fadeObject = null;
		fadeObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventFade", base.gameObject);
		yield return null;
		float fadeTime = 0.4f;
		EventFade fade = fadeObject.GetComponent<EventFade>();
		fade.SetActive();
		fade.SetPositionZ(-600f);
		fade.SetDepth(60);
		fade.FadeOut(fadeTime, 0f, 1f, false);
		yield return new WaitForSeconds(fadeTime);
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event05/", "Event05_Roulette", false);
		Event05_Roulette roulettePage = activePage as Event05_Roulette;
		roulettePage.SetActive(selectPanelPieceInfo, roulette, eventBannerInfo, this);
		while (!roulettePage.IsReady())
		{
			yield return null;
		}
		roulettePage.Play();
		fadeTime = 0.7f;
		fade.FadeIn(fadeTime, 1f, 0f, true);
	}

	/// <summary>
	/// Passed to the deck page. If the event has closed, the event-ended popup is shown; otherwise
	/// an OK popup appears and then leads back through OnReturnSelectStage.
	/// </summary>
	private void CheckStageEndDate()
	{
		if (eventInfo.IsEventClose())
		{
			OnEventEnded();
		}
		else
		{
			popOKWindow("配信期間が終了しています。", OnReturnSelectStage);
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// On resume from pause, a closed event triggers the ended popup unless the close page is
		// already showing.
		if (!pauseStatus && eventInfo.IsEventClose() && activePageId != (int)PageType.CLOSE_PAGE)
		{
			OnEventEnded();
		}
	}

	public override void OnTopOpenReload()
	{
		OpenTopScene(true);
	}

	private void EventClosed()
	{
		NextSequence((int)PageType.CLOSE_PAGE);
	}

	private void OnGetTopOpenEnd(EventInfo in_eventInfo)
	{
		// Reinitializes with the fresh event data and resets the flow to the panel home.
		Init(base.eventType, in_eventInfo, eventBannerInfo);
		activePageId = (int)PageType.PANEL_HOME;
		// The tutorial counts as seen when the key holds the event id itself; for event_id 12 the
		// key is "T_EVENT_12" and must hold 12.
		string text = "T_EVENT_" + eventBannerInfo.event_id;
		bool flag = true;
		if (PlayerPrefs.HasKey(text) && eventBannerInfo.event_id == PlayerPrefs.GetInt(text))
		{
			flag = false;
		}
		if (flag)
		{
			GameObject gameObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", ReleaseEventTopTutorial.PREFAB_NAME, ObjectManager.Instance.MainAnchor);
			ReleaseEventTopTutorial component = gameObject.GetComponent<ReleaseEventTopTutorial>();
			component.SetActive(OnTutorialFinished, eventBannerInfo);
		}
		else if (eventInfo.IsEventClose())
		{
			EventClosed();
		}
		else
		{
			// activePageId was just set to PANEL_HOME, so this opens the home page.
			NextSequence(activePageId);
		}
	}

	private void OnTutorialFinished()
	{
		string key = "T_EVENT_" + eventBannerInfo.event_id;
		// Records the tutorial as seen for this event so OnGetTopOpenEnd skips it next time.
		PlayerPrefs.SetInt(key, eventBannerInfo.event_id);
		PlayerPrefs.Save();
		if (eventInfo.IsEventClose())
		{
			EventClosed();
		}
		else
		{
			NextSequence(activePageId);
		}
	}

	private void OnReturnSelectStage()
	{
		// Roulette pieces have no stage select, so they return to the panel home. They also drop
		// the roulette result, so the next entry fetches it again, and destroy the parked deck
		// page.
		if (selectPanelPieceInfo.IsUseRoulette())
		{
			NextSequence((int)PageType.PANEL_HOME);
			roulette = null;
			if (deckSelectPage != null)
			{
				Utility.DestroyObj(deckSelectPage.gameObject);
			}
		}
		else
		{
			NextSequence((int)PageType.SELECT_STAGE);
		}
	}

	private void OnSelectSupport(SupportInfo in_supportInfo)
	{
		selectSupportInfo = in_supportInfo;
		NextSequence((int)PageType.SELECT_DECK);
	}

	private void OnBeforeExecGame(Action in_execGameResume)
	{
		// roulette is already set here, because support select, which precedes the deck page,
		// waited for it.
		execGameResume = in_execGameResume;
		NextSequence((int)PageType.ROULETTE);
		SelectStageData.rouletteStageId = roulette.choiceMusic.id;
	}

	public override void NextSequence(int in_pageId)
	{
		// The base call updates activePageId before the switch reads it. An id without a case
		// starts no coroutine.
		base.NextSequence(in_pageId);
		switch (base.activePageId)
		{
		case (int)PageType.PANEL_HOME:
			StartCoroutine("OpenPanelHome");
			break;
		case (int)PageType.CLOSE_PAGE:
			StartCoroutine("OpenEventClosePage");
			break;
		case (int)PageType.SELECT_STAGE:
			StartCoroutine("OpenStageSelect");
			break;
		case (int)PageType.SELECT_SUPPORT:
			StartCoroutine("OpenFriendSelect");
			break;
		case (int)PageType.SELECT_DECK:
			StartCoroutine("OpenDeckSelect");
			break;
		case (int)PageType.ROULETTE:
			StartCoroutine("OpenRoulettePage");
			break;
		}
	}

	/// <summary>
	/// Copies the chosen challenge and music into the piece's stage. The band is looked up from the
	/// music and the attribute from the band. The stage becomes a boss battle when boss_id is
	/// non-zero and a single play otherwise, and the stage mode is set to "roulette".
	/// </summary>
	public void OnGetRouletteStageEnd(RouletteTextData in_roulette)
	{
		roulette = in_roulette;
		StageInfoBase stageInfo = selectPanelPieceInfo.stageInfo;
		stageInfo.clearType = roulette.choiceChallenge.clearType;
		stageInfo.clearPoint = roulette.choiceChallenge.clearScore;
		stageInfo.music_id = roulette.choiceMusic.musicId;
		stageInfo.boss_id = roulette.choiceMusic.enemyId;
		stageInfo.track_number = roulette.choiceMusic.trackNumber;
		stageInfo.band_id = BandData.bandList[MusicData.getBandID(stageInfo.music_id)].id;
		stageInfo.attribute = BandData.bandList[stageInfo.band_id].zokusei_id;
		stageInfo.music_title = MusicData.musicList[stageInfo.music_id].title;
		stageInfo.stage_status = (int)StageInfoBase.TOUR_TYPE.ONE_PLAY;
		if (stageInfo.boss_id != 0)
		{
			stageInfo.stage_status = (int)StageInfoBase.TOUR_TYPE.BOSS_BATTLE;
		}
		SelectStageData.stage_mode = "roulette";
	}

	public override void OnStageSelect(StageInfoBase in_stageInfo)
	{
		// Roulette pieces go straight to the roulette page; the rest go to support select.
		if (selectPanelPieceInfo.IsUseRoulette())
		{
			NextSequence((int)PageType.ROULETTE);
		}
		else
		{
			NextSequence((int)PageType.SELECT_SUPPORT);
		}
	}

	public override void OnMoveFriendScene()
	{
		ObjectManager.Instance.sceneCon.onPushPanelFriend();
	}

	public override void OnEventEnded()
	{
		// After the popup, EventClosed moves the flow to the close page.
		popOKWindow("イベントは終了しました。", EventClosed);
	}

	public override void OnEventTypePageExit()
	{
		// Ends the current page's move and marks it ended before reporting the exit with true.
		if (activePage != null)
		{
			onMoveItem_End(activePage.gameObject);
			activePage.setEndFlg(true);
		}
		onCallbackPageExit(base.gameObject, true);
	}

	/// <summary>
	/// Called by the roulette page after its reels stop; releases the game start held in
	/// OnBeforeExecGame.
	/// </summary>
	public void OnStopRoulette()
	{
		execGameResume();
	}
}
