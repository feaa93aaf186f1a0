/*
 * Drives the tour selection flow as pages: spot, area, stage, support friend, deck, and band
 * search. SetActive resets state, maps each TourPage id to a coroutine name, and checks the card
 * limit; the check's callback picks the first page. NextSequence starts the mapped coroutine. That
 * coroutine fetches data through a Get* component, waits on a flag set by the matching callback,
 * and then calls PageTransition to build or reuse the page. tourInfo caches spot data and is
 * pruned before each refetch so the callbacks can add fresh entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ツアー表示のコントローラ
/// </summary>
public class NewTourController : NewTourSequencer {

	/// <summary>
	/// 共通の名前を指定する
	/// </summary>
	public const string PREFAB_NEME = "NewTourController";
	
	/// <summary>
	/// ページ定義
	/// </summary>
	public enum TourPage
	{
		/// <summary>
		/// The values double as page ids and are consecutive along the main path, so
		/// OnPageBackButton steps back from AREA, STAGE and FRIEND by subtracting one.
		/// </summary>
		SELECT_SPOT = 0,
		SELECT_AREA = 1,
		SELECT_STAGE=2,
        SELECT_FRIEND = 3,
        SELECT_DECK = 4,
        SEARCH_BAND = 5,
        SEARCH_AREA = 6,
	}

    /// <summary>
    /// スポット情報を取得するコンポーネント
    /// </summary>
	public GetNewTourSpotData         getSpotData;
    /// <summary>
    /// エリア情報を取得するコンポーネント
    /// </summary>
    public GetNewTourAreaData         getAreaData;
    /// <summary>
    /// ステージ情報を取得するコンポーネント
    /// </summary>
    public GetNewTourStageData        getStageData;
    /// <summary>
    /// エリア検索バンド一覧を取得するコンポーネント
    /// </summary>
    public GetNewTourSearchBandData   getSearchBandData;
    
	/// <summary>
	/// 次のシーケンス一覧
	/// </summary>
	private Dictionary<int, string> nextSequenceFunction;

	/// <summary>
	/// ページ推移中かどうか
	/// </summary>
	private bool isPageTransition = false;

    /// <summary>
    /// スポット選択画面
    /// </summary>
    private NewTourSelectSpot       selectSpot;
    /// <summary>
    /// スポット情報取得済みフラグ
    /// </summary>
    private bool isGetSpotData;
    /// <summary>
    /// エリア情報取得済みフラグ
    /// </summary>
    private bool isGetAreaData;
    /// <summary>
    /// ステージ情報取得済みフラグ
    /// </summary>
    private bool isGetStageData;
    /// <summary>
    /// 検索バンド情報取得済みフラグ
    /// </summary>
    private bool isGetSearchBandData;
    /// <summary>
    /// チュートリアルモードかどうか
    /// </summary>
    private bool isTutorial;
    /// <summary>
    /// スポット選択を強制する
    /// </summary>
    private bool isForceSelectSpot;
    
	/// <summary>
	/// カード枚数取得用オブジェクト
	/// </summary>
	private GameObject objectCheckCardLimit;

	/// <summary>
	/// Hides the tour header after the base cleanup, pairing with TourHeader_Appear in
	/// OnCheckCardLimitFinished.
	/// </summary>
	public override void checkDestroy ()
	{
		base.checkDestroy ();

		ObjectManager.Instance.sceneCon.TourHeader_Hide ();
	}

	#region IMainComponent

	/// <summary>
	/// アクティブ
	/// </summary>
	public void SetActive (int in_selectSpotId, int in_selectAreaId)
	{
		Init ();

		isPageTransition = false;
		tourInfo = new Dictionary<int, NewTourSpotInfo>();
		selectSpot = null;

		selectSpotId = in_selectSpotId;
		selectAreaId = in_selectAreaId;
		
		// Tutorial mode is on whenever the game config says the tutorial has not ended; it later
		// gates the arrows and fades.
		isTutorial = !gameConfig.endTutorialMode;
		isForceSelectSpot = false;

		// The values are method names that StartCoroutine receives as strings, so renaming a
		// coroutine without updating this map stops that page from opening.
		nextSequenceFunction = new Dictionary<int, string>();
		nextSequenceFunction.Add((int)TourPage.SELECT_SPOT,		"OpenSelectSpot");
		nextSequenceFunction.Add((int)TourPage.SELECT_AREA,		"OpenSelectArea");
		nextSequenceFunction.Add((int)TourPage.SELECT_STAGE,	"OpenSelectStage");
        nextSequenceFunction.Add((int)TourPage.SELECT_FRIEND,   "OpenSelectFriend");
        nextSequenceFunction.Add((int)TourPage.SELECT_DECK,     "OpenSelectDeck");
        nextSequenceFunction.Add((int)TourPage.SEARCH_BAND,     "OpenSearchBand");
        nextSequenceFunction.Add((int)TourPage.SEARCH_AREA,     "OpenSearchBandArea");        

		// カード枚数制限チェック
		objectCheckCardLimit = new GameObject ("CheckObj");
		objectCheckCardLimit.AddComponent<GetCardHaving> ().
			CheckCardHaving (OnCheckCardLimitFinished);
	}


	/// <summary>
	/// 次のシーケンスに遷移
	/// </summary>
	public override void NextSequence (int in_pageid)
	{
		base.NextSequence (in_pageid);

		// A page coroutine is started only when no transition is in progress, and the base call
		// still runs first. The flag is cleared at the end of PageTransition, so a coroutine that
		// never reaches it blocks every later page.
		if(
		   ! isPageTransition &&
		  ( nextSequenceFunction != null ) &&
		  ( nextSequenceFunction.ContainsKey( activePageId ) )
		   ) {
			// 推移開始
			isPageTransition = true;
			
			// 推移する
			StartCoroutine( nextSequenceFunction[ activePageId ] );
		}
	}

	#endregion

	#region Private Member

	private IEnumerator OpenSelectSpot()
	{
		tourInfo.Clear ();

		// スポット情報の取得
		getSpotData.GetSpotData (OnGetSpotDataEnd);
		// The reply must arrive after this reset; the loop then waits one frame at a time until
		// OnGetSpotDataEnd sets the flag.
		isGetSpotData = false;
		while (isGetSpotData == false) {
			yield return null;
		}
	
		// スポット選択画面を表示する
		SetDisplaySelectSpot (true);
		PageTransition (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SELECT_SPOT);
	}

	private IEnumerator OpenSelectArea() {

		// エリア情報を取得する場合、このスポット情報は削除しておく
		if (tourInfo.ContainsKey (selectSpotId)) {
			tourInfo.Remove (selectSpotId);
		}

		// エリア情報の取得
		getAreaData.GetAreaData (OnGetAreaDataEnd, selectSpotId, (int)selectAreaType);
		isGetAreaData = false;
		while (isGetAreaData == false) {
			yield return null;
		}

		// エリア選択画面を表示する
		PageTransition (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SELECT_AREA);

		if (isForceSelectSpot) {
			isForceSelectSpot = false;
			GetSelectSpot().FocusSpot(selectSpotId);
		}

		// チュートリアル中でステージ選択からの遷移の場合にだけ矢印を表示させる
		if( isTutorial && ( beforePageId == (int)NewTourController.TourPage.SELECT_STAGE ) &&
		   ( selectSpot != null ) ) {
			yield return new WaitForSeconds( 0.3f );
			NewTourSpotIcon selectIcon = selectSpot.GetSelectSpotIcon();
			if( selectIcon != null ) {
				selectIcon.SetDisplayTutorilStepUp( );
			}
		}
	}

	private IEnumerator OpenSelectStage() {

		// 取得したエリアに関しての情報を削除しておく
		if (tourInfo.ContainsKey (selectSpotId)) {
			NewTourSpotInfo spotInfo = tourInfo [selectSpotId];
			if( spotInfo.areaList.ContainsKey( selectAreaId ) ) {
				spotInfo.areaList.Remove( selectAreaId );
			}
		}

		// ステージ情報の取得
		getStageData.GetStageData( OnGetStageDataEnd, selectAreaId );
		isGetStageData = false;
		while (isGetStageData == false) {
			yield return null;
		}

		// ステージ選択画面を表示する
		SetDisplaySelectSpot (true);
		PageTransition (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SELECT_STAGE);

		// isForceSelectSpot is set when SetActive received both a spot id and an area id. The spot
		// view therefore focuses that spot once, and then the flag is cleared.
		if (isForceSelectSpot) {
			isForceSelectSpot = false;
			GetSelectSpot().FocusSpot(selectSpotId);
		}

		// チュートリアル中のみ矢印を表示させる
		if( isTutorial && ( selectSpot != null ) ) {
			yield return new WaitForSeconds( 0.3f );
			NewTourSpotIcon selectIcon = selectSpot.GetSelectSpotIcon();
			if( selectIcon != null ) {
				selectIcon.SetDisplayTutorilStepBack( );
			}
		}
	}

    private IEnumerator OpenSelectFriend() {

		// Uses the selectStage chosen before this page id is requested, and the cast expects the
		// created page to be a SupportSelect.
		var ctrl		 = PageTransition (Def.PATH_TOUR_PREFAB, Def.PX_SUPPORT_SELECT);
		SetDisplaySelectSpot (true);
		SupportSelect supportSelect = ctrl as SupportSelect;
		supportSelect.SetActive(selectStage.attribute, selectStage.id, selectStage.name, OnSelectSupport, false);

		yield break;
	}

	private IEnumerator OpenSelectDeck() {
		
		var tourStart		= PageTransition (Def.PATH_TOUR_PREFAB, Def.PX_TOUR_START);
		TourStart ctrl 		= tourStart as TourStart;
		ctrl.SetActive( selectStage,selectSupport,(selectSupport.supportPoint == 10) );
		SetDisplaySelectSpot (false);
		
		if (isTutorial) {
			Fade ().FadeIn (0.4f, 0f, true);
		}
		
		yield break;
	}

	/// <summary>
	/// 検索バンド一覧を開く
	/// </summary>
	/// <returns>The search band.</returns>
	private IEnumerator OpenSearchBand() {
		// Band data is fetched only while bandNewAreaFlags is empty. A non-empty cache is reused,
		// while an empty reply means the next visit fetches again.
		if (bandNewAreaFlags.Count < 1) {
			// バンド親マスタ情報が無ければ
			isGetSearchBandData = false;
			getSearchBandData.GetSearchBandData (OnGetSearchBandData);
			while (!isGetSearchBandData) {
				yield return null;
			}
		}

		PageTransition (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SEARCH_BAND);
		
		SetDisplaySelectSpot (false);
	}
	
	/// <summary>
	/// 検索バンドエリアを開く
	/// </summary>
	/// <returns>The search band area.</returns>
	private IEnumerator OpenSearchBandArea() {
		PageTransition (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SEARCH_BAND_AREA);
		yield break;
	}

	/// <summary>
	/// Builds or reuses the page for activePageId and moves it in while the previous page moves
	/// out. It then ends the previous page, sets the header, clears isPageTransition and returns
	/// the new page component.
	/// </summary>
	private common_Controller PageTransition (string in_prefabPath, string in_prefabName) {

		common_Controller beforePage = null;
		common_Controller activeComponent = null;

		// 移動元ページの用意
		if (activePage != null) {
			beforePage = activePage;
		}

		// 最初のスポット選択が行われている状態なら
		if (selectSpot != null && activePageId == (int)TourPage.SELECT_SPOT) {
			// The spot page is cached in selectSpot and reactivated instead of rebuilt, so its
			// state persists across returns to spot selection.
			activeComponent = activePage = uniquePage = selectSpot;
			selectSpot.setActive();
		} else {
			// ページ作成
			activeComponent = CreatePageObject (in_prefabPath, in_prefabName);
			// 最初のスポット選択だった場合は取得
			if (activePageId == (int)TourPage.SELECT_SPOT) {
				// Captures the first creation of the spot page so that later visits take the reuse
				// branch above.
				selectSpot = activeComponent as NewTourSelectSpot;
			}
		}
		
		// 移動先と移動元のオブジェクトを取得
		GameObject objectMoveEnd = (activeComponent != null) ? activeComponent.gameObject : null;
		GameObject objectMoveStart = (beforePage != null) ? beforePage.gameObject : null;

		// 移動開始
		onMoveItems_StartMove (objectMoveEnd, objectMoveStart);

		// 移動元ページの終了
		if (beforePageId != (int)TourPage.SELECT_SPOT) {
			beforePage.setEndFlg (true);
		}

		bool isHeader = true;
		// The header is shown on every page except spot selection.
		isHeader &= activePageId != (int)TourPage.SELECT_SPOT;
		
		// ヘッダーの設定
		SetHeader(isHeader);

		isPageTransition = false;

		return activeComponent;
	}

	#endregion



	#region NewTourSelectSpot_function

	/// <summary>
	/// スポット選択を取得する
	/// </summary>
	public NewTourSelectSpot GetSelectSpot() {
		// Creates the spot page on first use and reads it back through activePage rather than from
		// a return value.
		if (selectSpot == null) {
			// 選択がされていない場合は作成とセットアップを行う
			CreatePageObject (Def.PATH_NEW_TOUR_SELECT_PREFAB, Def.PX_NEW_TOUR_SELECT_PREFAB_SELECT_SPOT);
			selectSpot = ( activePage as NewTourSelectSpot );
			onMoveItem_Start (selectSpot.gameObject);
		}
		
		return selectSpot;
	}

	/// <summary>
	/// スポット選択の表示のオン／オフ
	/// </summary>
	/// <param name="in_isDisplay"></param>
	public void SetDisplaySelectSpot (bool in_isDisplay) {
		if (selectSpot != null) {
			selectSpot.gameObject.SetActive( in_isDisplay );
		}
	}

	/// <summary>
	/// スポットの強制選択
	/// </summary>
	/// <param name="in_spotId"></param>
	public override void ForceSelectSpot(int in_spotId) {
		GetSelectSpot ().FocusSpot (in_spotId);
	}

	#endregion

	#region Coroutine

	/// <summary>
	/// 推移中かどうか
	/// </summary>
	/// <returns><c>true</c>, if transition was ised, <c>false</c> otherwise.</returns>
	public override bool IsTransition ()
	{
		// True only while a transition is flagged and the active page reports that it has finished
		// moving; false when there is no active page.
		return (isPageTransition) &&
				((activePage != null) && (activePage.isMoveEnd));
	}
	#endregion

	#region Delegate

	private void OnCheckCardLimitFinished() {

		// When both ids are nonzero, the caller asked to reopen a specific area, so the spot page
		// is created first and the flow jumps straight to stage selection. For example,
		// SetActive(3, 12) opens the stages of area 12.
		if (selectSpotId != 0 && selectAreaId != 0) {
			// エリア選択も確定済みの状態なのでステージ選択から開始
			GetSelectSpot ();
			isForceSelectSpot = true;
			NextSequence ((int)TourPage.SELECT_STAGE);
		} else {
			// 表示
			NextSequence ((int)TourPage.SELECT_SPOT);
		}

		if (isTutorial) {
			Fade ().SetDepth (7);
			Fade ().FadeOut (2f, 0.6f, false);
		}
		
		ObjectManager.Instance.sceneCon.TourHeader_Appear ();
	}

	protected override void OnPageBackButton ()
	{
		// Defaults to 0 (SELECT_SPOT), so going back from spot selection or any unlisted page
		// leads to spot selection.
		int nextPageId = 0;
		
		switch (activePageId) {
		case (int)TourPage.SEARCH_BAND:
			nextPageId = (int)TourPage.SELECT_SPOT;
			break;
		case (int)TourPage.SEARCH_AREA:
			nextPageId = (int)TourPage.SEARCH_BAND;
			break;
		case (int)TourPage.SELECT_AREA:
		case (int)TourPage.SELECT_STAGE:
		case (int)TourPage.SELECT_FRIEND:
			// Relies on the enum order: AREA 1 goes to SPOT 0, STAGE 2 goes to AREA 1, and FRIEND
			// 3 goes to STAGE 2.
			nextPageId = activePageId - 1;
			break;
		case (int)TourPage.SELECT_DECK:
			if (isTutorial) {
				Fade ().SetDepth (7);
				Fade ().FadeOut (0.4f, 0.6f, false);
			}

			nextPageId = (int)TourPage.SELECT_FRIEND;
			break;

		}
		
		NextSequence (nextPageId);
	}

    /// <summary>
    /// サポートが選ばれた時
    /// </summary>
    /// <param name="in_supportInfo"></param>
    private void OnSelectSupport(SupportInfo in_supportInfo) {
        
        selectSupport = in_supportInfo;
        NextSequence( (int)NewTourController.TourPage.SELECT_DECK );
    }

    /// <summary>
    /// スポット情報取得が終了した時
    /// </summary>
    /// <param name="in_spotList"></param>
    private void OnGetSpotDataEnd(Dictionary<int, NewTourSpotInfo> in_spotList, int in_newSpotId, NewTourAreaInfo in_newAreaInfo) {
		// Replaces the whole cache with the fetched map instead of merging into it.
		tourInfo = in_spotList;
		newSpotId = in_newSpotId;
		newAreaInfo = in_newAreaInfo;

		isGetSpotData = true;
	}

    /// <summary>
    /// エリア情報取得が終了した時
    /// </summary>
    /// <param name="in_spotInfo"></param>
    private void OnGetAreaDataEnd(NewTourSpotInfo in_spotInfo) {
		// エリア情報の追加
		tourInfo.Add (in_spotInfo.id, in_spotInfo);
		isGetAreaData = true;
	}

    /// <summary>
    /// ステージ情報取得が終了した時
    /// </summary>
    /// <param name="in_spotInfo"></param>
    /// <param name="in_selectArea"></param>
    private void OnGetStageDataEnd(NewTourSpotInfo in_spotInfo, int in_selectArea) {
		// ステージ情報の追加
		if (tourInfo.ContainsKey (in_spotInfo.id)) {
			if( in_spotInfo.areaList.ContainsKey( in_selectArea ) ) {
				NewTourSpotInfo spotInfo = tourInfo [in_spotInfo.id];
				NewTourAreaInfo areaInfo = in_spotInfo.areaList[ in_selectArea ];
				spotInfo.areaList.Add (areaInfo.id, areaInfo);
			}
		} else {
			tourInfo.Add (in_spotInfo.id, in_spotInfo);
		}

		isGetStageData = true;
	}

    /// <summary>
    /// バンド検索が終了した時
    /// </summary>
    /// <param name="in_bandNewAreaFlags"></param>
    private void OnGetSearchBandData(Dictionary<int, bool> in_bandNewAreaFlags) {
		bandNewAreaFlags = in_bandNewAreaFlags;
		
		isGetSearchBandData = true;
	}


	#endregion
}
