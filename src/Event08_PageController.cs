/*
 * Drives the Event08 event flow. On activation it maps each PageType to the name of a coroutine
 * and fetches the event data through a temporary Event08_GetEventData object. It then builds a
 * base page and opens the page chosen by activePageId. Each forward step (area picked,
 * OnStageSelect, OnSelectSupport, OnStageEnded) calls NextSequence, which runs the base step and
 * then starts the coroutine mapped to the active page. The selected area, stage and support are
 * kept in fields so later pages can read them. OnPageBackButton steps one page back, and a
 * finished stage or a closed event goes through an OK popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Event08_PageController : ReleaseEventTypePageController
{
    /// <summary>
	/// PAGE_TYPE
	/// </summary>
	public enum PageType
	{
		/// <summary>
		/// Values run from SELECT_AREA = 1 to EVENT_RELOAD = 5 in order, so OnPageBackButton finds
		/// the previous page by subtracting 1.
		/// </summary>
		SELECT_AREA = 1,
		SELECT_STAGE,
		SELECT_SUPPORT,
		SELECT_DECK,
		EVENT_RELOAD
	};

	/// <summary>
	/// リソース解放時に使用.
	/// </summary>
	public Action<GameObject, bool> onCallbackPageExit
	{
		// Can only be set from outside; in this class only OnPageBackButton invokes it, passing
		// this controller's GameObject and true.
		private get;
		set;
	}

	/// <summary>
	/// Filled by OnGetAnimeOnairEventDataEnd; Event08_SelectArea reads it to build its buttons.
	/// </summary>
	public Event08_EventData animeEventInfo;
	/// <summary>
	/// Set by Event08_SelectArea when an area is picked and read by Event08_SelectStage; re-matched
	/// against fresh data when resuming at SELECT_STAGE.
	/// </summary>
	public EventAreaInfo selectAreaInfo;

	/// <summary>
	/// StartCoroutine is given these strings, so each value must exactly match a coroutine method
	/// name in this class.
	/// </summary>
	private Dictionary<int, string> nextSequenceFunction;
	private Event08_BasePage basePage;
	private Event08_GetEventData getAnimeEventData;
	/// <summary>
	/// Set by OnStageSelect and read by OpenSelectFriend and OpenSelectDeck.
	/// </summary>
	private StageInfoBase selectStageInfo;
	/// <summary>
	/// Set by OnSelectSupport and read by OpenSelectDeck.
	/// </summary>
	private SupportInfo selectSupportInfo;

    /// <summary>
    /// ページ表示時にコールバックからactiveにして配置が崩れないようにするために
    /// 処理を追加
    /// </summary>
    /// <param name="in_eventType"></param>
    /// <param name="in_eventBannerInfo"></param>
    public override void SetActive(EventTypeInfo.EVENT_TYPE in_eventType, EventInfo in_eventInfo, EventBannerInfo in_eventBannerInfo,int in_pageId = 0, int in_pageAreaId = 0, IReleaseEventTypePageMessage in_messenger = null)
    {
        base.SetActive(in_eventType, in_eventInfo, in_eventBannerInfo, in_pageId, in_pageAreaId,in_messenger);
        // 戻るボタン,タイトル等の初期化
        callBackButton(string.Empty, string.Empty, false, false);

		// A fresh dictionary on every activation keeps Add from throwing on keys already present.
		nextSequenceFunction = new Dictionary<int, string>();
		nextSequenceFunction.Add((int)PageType.SELECT_AREA, "OpenSelectArea");
		nextSequenceFunction.Add((int)PageType.SELECT_STAGE, "OpenSelectStage");
		nextSequenceFunction.Add((int)PageType.SELECT_SUPPORT, "OpenSelectFriend");
		nextSequenceFunction.Add((int)PageType.SELECT_DECK, "OpenSelectDeck");
		nextSequenceFunction.Add((int)PageType.EVENT_RELOAD, "EventReload");

		// No page is opened here; the first page is opened from the fetch callback.
		GetAnimeOnairEventData();
    }

	private void GetAnimeOnairEventData()
	{
		// Once the callback destroys the fetcher's GameObject, Unity's null comparison reports
		// this field as null, so a reload creates a new fetcher.
		if (getAnimeEventData == null)
		{
			GameObject animeObject = new GameObject("GetAnimeOnairEventData");
			getAnimeEventData = animeObject.AddComponent<Event08_GetEventData>();
		}

		getAnimeEventData.getEventData(OnGetAnimeOnairEventDataEnd, eventBannerInfo.event_id, (int)eventType);
	}

	/// <summary>
	/// アニメ☆オンイベントを取得完了.
	/// </summary>
	/// <param name="_eventData"></param>
	/// <param name="_eventInfo"></param>
	private void OnGetAnimeOnairEventDataEnd(Event08_EventData _eventData, EventInfo _eventInfo)
	{
		animeEventInfo = _eventData;
		eventInfo = _eventInfo;

		if (getAnimeEventData != null)
		{
			Utility.DestroyObj(getAnimeEventData.gameObject);
		}

		// イベント本編ページ起動中はイベント復帰チェック後解散処理入りイベント本編トップを表示するように.
		if (eventInfo.IsEventClose())
		{
		    // A closed event shows the end popup and builds no pages.
		    OnEventEnded();
		    return;
		}

		if (basePage != null)
		{
			// The previous base page is renamed with "_old", passed to onMoveItem_End and flagged
			// as ended before its replacement is instantiated.
			basePage.name = basePage.name + "_old";
			onMoveItem_End(basePage.gameObject);
			basePage.setEndFlg(true);
		}

		GameObject insObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event08/", "Event08_BasePage", gameObject);
		basePage = insObject.GetComponent<Event08_BasePage>();
		basePage.SetActive(this);

		// 今回はアニメオンが単純にBasePageからの表示しかしないので・・・
		if (activePageId != (int)PageType.SELECT_AREA && activePageId != (int)PageType.SELECT_STAGE)
		{
			// Only the area and stage pages can be resumed. Support, deck, reload, or the 0 set by
			// ExecEventReload all fall back to area selection.
			activePageId = (int)PageType.SELECT_AREA;
		}

		// 再起動時対象エリア消失時は選択画面に戻す.
		if (activePageId == (int)PageType.SELECT_STAGE)
		{
			// Searches the fresh area list for selectAreaId. For example, if area 7 was selected
			// and is no longer listed, selectAreaInfo stays null and the flow returns to
			// SELECT_AREA.
			selectAreaInfo = null;
			foreach (KeyValuePair<int, Event08_AreaInfo> eventAnimeAreaInfo in animeEventInfo.areaList)
			{
				if (eventAnimeAreaInfo.Value.event_area_id == this.selectAreaId)
				{
					selectAreaInfo = eventAnimeAreaInfo.Value;
					break;
				}
			}

			// 戻り対象エリアが消失していましたら.
			if (selectAreaInfo == null)
			{
				// 選択画面に戻します.
				activePageId = (int)PageType.SELECT_AREA;
			}
		}

		NextSequence(activePageId);
	}

    /// <summary>
    /// ヘッダーを生成
    /// </summary>
    protected override void SetHeader(bool in_isActiveBackButton = true)
    {
        // The rank is shown on every page except area selection.
        bool isActiveRank = true;
        if (activePageId == (int)PageType.SELECT_AREA)
        {
            isActiveRank = false;
        }

        if (activePage != null)
        {
            // The back button is wired to OnPageBackButton by method name.
            callBackButton(activePage.header_title, "OnPageBackButton", in_isActiveBackButton, isActiveRank);
        }
    }

    /// <summary>
    /// ページコントローラーで管理しているページIDを実行するアクションリストのメソッドを実行させる
    /// </summary>
    /// <param name="pageid"></param>
    public override void NextSequence(int in_pageid)
    {
        base.NextSequence(in_pageid);

        // Looks up activePageId after the base call rather than in_pageid; an id with no entry in
        // the map throws KeyNotFoundException.
        StartCoroutine(nextSequenceFunction[activePageId]);
    }

    /// <summary>
    /// バックボタン表示を行うページの場合で
    /// リストページ以外からはベースページへ
    /// 他は一つ前のページから表示をさせる処理
    /// </summary>
    protected override void OnPageBackButton()
    {
        // -1 marks "no page change".
        PageType nextSequence = (PageType)(-1);
        switch (activePageId)
        {
			case (int)PageType.SELECT_AREA:
				// Leaving from area selection closes this page, hides the base page and reports
				// the exit instead of moving to another page.
				onMoveItem_End(activePage.gameObject);
				basePage.Hide();
				onCallbackPageExit(gameObject, true);
				break;
            case (int)PageType.SELECT_STAGE:
			case (int)PageType.SELECT_SUPPORT:
			case (int)PageType.SELECT_DECK:
                // Steps back by enum order. For example, SELECT_DECK (4) becomes SELECT_SUPPORT
                // (3), and SELECT_STAGE (2) becomes SELECT_AREA (1).
                nextSequence = (PageType)activePageId - 1;
                break;
        }

        if (nextSequence == PageType.SELECT_AREA)
        {
            // The base page is shown again only on the way back to areas, because OpenSelectStage
            // hid it.
            basePage.Appear();
        }

        if (nextSequence != (PageType)(-1))
        {
            NextSequence((int)nextSequence);
        }
    }

    /// <summary>
    /// エリア選択リスト表示シーケンス
    /// </summary>
    private System.Collections.IEnumerator OpenSelectArea()
    {
		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event08/", Event08_SelectArea.PREFAB_NAME);
		yield break;
    }

	private System.Collections.IEnumerator OpenSelectStage()
	{
		basePage.Hide();

		PageTransition("Prefabs/2_TourEventItem/ReleaseEvent/Event08/", Event08_SelectStage.PREFAB_NAME);
		yield break;
	}

	/// <summary>
	/// 助っ人表示ページへ.
	/// </summary>
	private System.Collections.IEnumerator OpenSelectFriend()
	{
		// Uses the shared support-select prefab; the cast reads activePage after PageTransition
		// has replaced it.
		PageTransition("Prefabs/1_TourItems/new/", "13_SupportSelect");
		SupportSelect supportSelect = activePage as SupportSelect;
		// OnSelectSupport continues the flow to deck selection.
		supportSelect.SetActive(selectStageInfo.attribute, selectStageInfo.id, string.Empty, OnSelectSupport, false);
		yield break;
	}

	/// <summary>
	/// デッキ編成ページへ.
	/// </summary>
	private System.Collections.IEnumerator OpenSelectDeck()
	{
		PageTransition("Prefabs/1_TourItems/new/", "14_TourStart");
		TourStart tourStart = activePage as TourStart;
		// Marks the stage as ANIME_ONAIR before handing it to TourStart; OnStageEnded is its
		// finish callback.
		selectStageInfo.stage_type = StageInfoBase.STAGE_TYPE.ANIME_ONAIR;
		// The third argument is true only when the support's supportPoint equals 10.
		tourStart.SetActive(selectStageInfo, selectSupportInfo, selectSupportInfo.supportPoint == 10, true, true, eventInfo, OnStageEnded, eventBannerInfo);
		yield break;
	}

	/// <summary>
	/// イベントリロード.
	/// </summary>
	private System.Collections.IEnumerator EventReload()
	{
		// The refetch runs only after the popup's OK.
		popOKWindow("配信期間が終了しています。楽曲を更新します。", ExecEventReload);
		yield break;
	}

    /// <summary>
    /// イベントデータを再取得します.
    /// </summary>
    private void ExecEventReload()
    {
        // 0 matches no page, so the rebuild falls back to area selection.
        activePageId = 0;

        GetAnimeOnairEventData();
    }

	/// <summary>
	/// ホーム戻り実行.
	/// </summary>
	private void MoveHomeScene()
	{
		StartCoroutine("ExecMoveHomeScene");
	}

	/// <summary>
	/// Moves the home scene.
	/// </summary>
	/// <returns>The home scene.</returns>
	private System.Collections.IEnumerator ExecMoveHomeScene()
	{
		// Waits 0.2 seconds before pushing the home panel.
		yield return new WaitForSeconds(0.2f);
		// ホームページを開きます.
		ObjectManager.Instance.sceneCon.onPushPanelHome();
	}

    /// <summary>
    /// 外部から復帰したことを検知して終了可能かチェックする.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        // The end popup appears only when resuming (pauseStatus false) with a closed event; the
        // page-state refresh below runs on both pause and resume.
        if (!pauseStatus && eventInfo.IsEventClose())
        {
            OnEventEnded();
        }

        if (activePage != null && activePage is ReleaseEventTypePageBase)
        {
            (activePage as ReleaseEventTypePageBase).UpdateEventPageState();
        }
    }

    /// <summary>
    /// イベント終了による解散処理.
    /// </summary>
    public override void OnEventEnded()
    {
        popOKWindow("イベントは終了しました。", MoveHomeScene);
    }

	/// <summary>
	/// ステージクリア後,ステージセレクト画面への遷移.
	/// </summary>
	private void OnStageEnded()
	{
        // After a stage the flow always goes to EVENT_RELOAD, which pops a message and then
        // refetches the event data.
        NextSequence((int)PageType.EVENT_RELOAD);
	}

	/// <summary>
	/// ステージ選択時イベント.
	/// </summary>
	public override void OnStageSelect(StageInfoBase in_stageInfo)
	{
		selectStageInfo = in_stageInfo;
		// Moves straight to support selection with the stored stage.
		NextSequence((int)PageType.SELECT_SUPPORT);
	}

	/// <summary>
	/// 助っ人選択登録時イベント.
	/// </summary>
	private void OnSelectSupport(SupportInfo _supportInfo)
	{
		selectSupportInfo = _supportInfo;
		// Moves to deck selection with the stored support.
		NextSequence((int)PageType.SELECT_DECK);
	}
}
