/*
 * Drives the tour map page. It collects spot icons from a parent transform, scales the map to the
 * screen aspect and keeps scrolling inside precomputed limits. Moves and zooms use NGUI tweens.
 * SmoothMoveMap locks dragging and icon touches until OnSmoothMoveMapFinished unlocks them if this
 * page is still active. Choosing an open spot zooms onto it, stores its id and moves to area
 * selection. setActive later restores the zoom and labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSelectSpot : NewTourPageBase, INewTourSpotSelect {

	public const string PREFAB_NAME = "NewTourSelectSpot";

	public GameObject objectEventButton;				// イベントボタン.
	public GameObject objectSearchButton;				// 探索ボタン.

	public AudioClip seSelectSpot;						// 決定音.
	public Transform transformZoom;						// 地図ズームトランスフォーム.
	public Transform transformMapDragPanel;				// 地図スクロールパネルのトランスフォーム.
	public Transform transformParentSpotIcon;			// スポットアイコンの親トランスフォーム.
	public NewTourSpotScrollArrow scrollArrow;			// スクロール限界演出.
	public UITexture textureMap;						// 地図テクスチャ.

	public float smoothMoveMapTime = 0.1f;				// マップスクロールの時間.

	private Vector3 prevMapPosition;					// ドラッグ直前の地図位置.
	private Vector2 screenAspectScale;					// アスペクト比率
	private Dictionary<int, NewTourSpotIcon> spotIconList;	// スポットアイコンリスト.
	private UIDraggablePanel dragPanelMap;				// 地図スクロールパネル.
	private Vector2 screenLimit;						// スクリーンの横幅/2, 高さ/2.
	private Vector3 baseMapZoom;						// 地図ズーム基本値.
	private float limitLeft;							// 地図スクロールの限界値左.
	private float limitRight;							// 地図スクロールの限界値右.
	private float limitTop;								// 地図スクロールの限界値上.
	private float limitBottom;							// 地図スクロールの限界値下.
	private bool isTutorial = false;					// チュートリアル中か.

	/**
	 * Update関数.
	 */
	protected override void Update(){
		base.Update();
		// Clamping runs only while this page is active and not transitioning, but the closest-icon
		// state is refreshed every frame.
		if( pageSequencer.activePageId == (int)NewTourController.TourPage.SELECT_SPOT){
			if( pageSequencer.IsTransition() == false){
				// 地図スクロールの限界値を設定する.
				MapSlideScreenLimit();
			}
		}
		// 画面中央に一番近いスポットアイコンの状態を設定する.
		NewTourSpotIcon closestSpotIcon = GetScreenCenterClosestSpotIcon();
		if (closestSpotIcon != null) {
			foreach (KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList) {
				// Exactly one icon, matched by index, is marked closest; all the others are
				// cleared.
				spotIcon.Value.SetScreenCenterClosestState(closestSpotIcon.index == spotIcon.Value.index);
			}
		}else{
			foreach (KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList) {
				spotIcon.Value.SetScreenCenterClosestState(false);
			}
		}
	}

	/**
	 * チュートリアル.
	 */
	protected override void Tutorial() {
		// The guard makes this run once. It hides the event and search buttons, raises the
		// highlight objects' depth by 10 and hides the scroll arrows.
		if (isTutorial == false) {
			isTutorial = true;
			objectEventButton.SetActive(false);
			objectSearchButton.SetActive(false);
			if (objectsTutorialHilight != null) {
				foreach (GameObject obj in objectsTutorialHilight) {
					Utility.NguiAddDepth(obj.transform, 10);
				}
			}
			scrollArrow.Hide();
		}
	}

	/**
	 * ページ開始.
	 */
	public override void SetActive(PageSequencerBase in_sequencer){
		base.SetActive(in_sequencer);
		// Order matters here. The list must exist before SetSpotIconInfo fills it, and the zoom is
		// set before the limits are computed. Tutorial has already run in base.SetActive, so
		// isTutorial is known when focusing.
		spotIconList = new Dictionary<int, NewTourSpotIcon>();
		NewTourSequencer sequencer = GetTourSequencer();
		dragPanelMap = transformMapDragPanel.GetComponent<UIDraggablePanel>();
		SetMapScreenScale();
		CalculationScreenBounds();
		// 新しく開放されたスポットを中央に持ってくる.
		SetSpotIconInfo(sequencer.newSpotId);
	}

	/**
	 * ページ再開.
	 */
	public void setActive(){
		int selectSpotId = GetTourSequencer().selectSpotId;
		// Resumes only when a spot id above zero is stored. It reverses what the private FocusSpot
		// hid, centers on the spot and scales back to the base zoom.
		if (0 < selectSpotId ) {
			SetSpotIconInfo(selectSpotId);
			// マップのズームを元に戻す.
			SmoothScaleMap(transformZoom.localScale, baseMapZoom);
			// 新着表示を表示させる.
			SetDisplayAllSpotNewIcon(true);
			// スポット名を表示させる.
			SetDisplayAllSpotName(true);
			if (isTutorial) {
				NewTourSpotIcon spot = spotIconList[selectSpotId];
				spot.DisplayTutorialFocus(true);
			}
		}
	}

	/**
	 * 地図のスケールとスクリーンのアスペクト比を計算する.
	 */
	private void SetMapScreenScale() {
		float scale;
		// The map zooms to cover the screen against a 1.5 height-to-width ratio. For example,
		// 1080x1920 gives 1.778 / 1.5 = 1.185 on y, and 1536x2048 gives 1.5 / 1.333 = 1.125 on x.
		// The scale is never below 1.
		float heightAspectNum = 1.5f;
		Rect defaultSafeArea = new Rect (0 , 0 , Screen.width , Screen.height);
		float aspect = defaultSafeArea.height / defaultSafeArea.width;
		if (aspect > heightAspectNum) {
			scale = aspect / heightAspectNum;
			screenAspectScale.x = 1f;
			screenAspectScale.y = scale;
		} else {
			scale = heightAspectNum / aspect;
			screenAspectScale.x = scale;
			screenAspectScale.y = 1f;
		}
		baseMapZoom.x = scale;
		baseMapZoom.y = scale;
		baseMapZoom.z = scale;
		transformZoom.localScale = baseMapZoom;
	}

	private void CalculationScreenBounds() {
		// Limits are in the drag panel's local space, from half the map texture's scale minus half
		// the view. For example, a map 1000 wide gives limitLeft 308 and limitRight -308. They are
		// based on the unzoomed map.
		screenLimit.x = 192;
		screenLimit.y = 288;
		Vector2 mapSize;
		mapSize.x = textureMap.transform.localScale.x / 2;
		mapSize.y = textureMap.transform.localScale.y / 2;
		float contentsHeight = 0;
		float useMapHeight = 52;
		// 左右上下の値制限を作る.
		limitLeft = mapSize.x - screenLimit.x;
		limitRight = -(mapSize.x - screenLimit.x);
		limitTop = -(mapSize.y + contentsHeight);
		limitBottom = -useMapHeight;
	}

	/**
	 * スポットアイコンの情報をセットアップする.
	 */
	private void SetSpotIconInfo(int in_focusTargetSpotId){
		NewTourSequencer sequencer = GetTourSequencer();
		NewTourSpotIcon focusTarget = null;
		int focusTargetSpotId = in_focusTargetSpotId;
		// The list is rebuilt from child icons on every call. An icon missing from tourInfo gets a
		// default info from its index and name. Two icons with the same index would make Add
		// throw. If no icon matches the requested id, the map does not move.
		spotIconList.Clear();
		foreach (NewTourSpotIcon spotIcon in transformParentSpotIcon.GetComponentsInChildren<NewTourSpotIcon>()) {
			NewTourSpotInfo spotInfo;
			if (sequencer.tourInfo.ContainsKey(spotIcon.index) == true) {
				spotInfo = sequencer.tourInfo[spotIcon.index];
			}else{
				spotInfo = new NewTourSpotInfo(spotIcon.index, spotIcon.name);
			}
			if (spotInfo.id == focusTargetSpotId) {
				focusTarget = spotIcon;
			}
			spotIcon.SetActive(this, spotInfo);
			spotIconList.Add(spotIcon.index, spotIcon);
		}
		// 最後に探索したスポットにフォーカスする
		if (focusTarget != null) {
			if (isTutorial) {
				focusTarget.Tutorial();
			}
			// The new-area popup shows only outside the tutorial. It is marked finished before the
			// popup so it plays once; pressing OK scrolls to newSpotId through MoveNewSpotEffect.
			if( sequencer.newAreaInfo.IsPlayEffect() && !isTutorial){
				// エリア移動演出
				sequencer.newAreaInfo.PlayEffectFinished();
				string mes = string.Empty;
				mes += "新しいエリアが解放されました。";
				mes += "\n";
				mes += sequencer.newAreaInfo.tour_area_name;
				popOKWindow(mes, MoveNewSpotEffect);
			}else{
				Vector3 from = transformMapDragPanel.localPosition;
				Vector3 to = -focusTarget.transform.localPosition;
				// Targets the negated icon position, moved down by screenLimit.y, then clamps it.
				// For example, an icon at (100, 400) gives (-100, -688) before clamping.
				to.y -= screenLimit.y;
				SmoothMoveMap(from, to, true);
				// 明滅演出で強調させる
				SetAllSpotIconPlayEmphansis(true);
			}
		}
	}

	/**
	 * スクロールの制限をする
	 */
	private void MapSlideScreenLimit() {
		Vector3 mapPosition = transformMapDragPanel.localPosition;
		// Adding the drag's pending move checks where the map is about to be. Comparing truncated
		// ints avoids jitter of less than a unit. On a limit it snaps there and tells the panel to
		// ignore its own bounds on that axis.
		mapPosition = mapPosition + dragPanelMap.GetNextMoveAmount();
		bool isLimitLeft = ((int)mapPosition.x >= (int)limitLeft);
		bool isLimitRight = ((int)mapPosition.x <= (int)limitRight);
		bool isLimitTop = ((int)mapPosition.y <= (int)limitTop);
		bool isLimitBottom = ((int)mapPosition.y >= (int)limitBottom);
		if (isLimitLeft == true) {
			mapPosition.x = limitLeft;
			dragPanelMap.IgnoreBoundsX();
		}
		if (isLimitRight == true) {
			mapPosition.x = limitRight;
			dragPanelMap.IgnoreBoundsX();
		}
		if (isLimitTop == true) {
			mapPosition.y = limitTop;
			dragPanelMap.IgnoreBoundsY();
		}
		if (isLimitBottom == true) {
			mapPosition.y = limitBottom;
			dragPanelMap.IgnoreBoundsY();
		}
		if (isLimitLeft == true ||
		    isLimitRight == true ||
		    isLimitTop == true ||
		    isLimitBottom == true) {
			dragPanelMap.transform.localPosition = mapPosition;
		}
		// The arrows are crossed on purpose: reaching limitRight hides the left arrow, and
		// reaching limitTop hides the bottom arrow.
		scrollArrow.SetDisplayLeft(!isLimitRight);
		scrollArrow.SetDisplayRight(!isLimitLeft);
		scrollArrow.SetDisplayTop(!isLimitBottom);
		scrollArrow.SetDisplayBottom(!isLimitTop);

		prevMapPosition = mapPosition;
	}

	/**
	 * 地図を拡大・縮小する.
	 */
	private void SmoothScaleMap(Vector3 in_from, Vector3 in_to) {
		TweenScale tween = transformZoom.GetComponent<TweenScale>();
		if (tween == null) {
			tween = transformZoom.gameObject.AddComponent<TweenScale>();
		}
		// The scale snaps to in_from first. The single reused tween is disabled, reset and
		// re-enabled so it restarts cleanly.
		transformZoom.localScale = in_from;
		tween.enabled = false;
		tween.from = in_from;
		tween.to = in_to;
		tween.method = UITweener.Method.EaseInOut;
		tween.style = UITweener.Style.Once;
		tween.duration = smoothMoveMapTime;
		tween.Reset();
		tween.enabled = true;
	}
	private void ScaleMap(Vector3 in_to){
		transformZoom.transform.localScale = in_to;
	}

	/**
	 * 地図を移動させる.
	 */
	private void SmoothMoveMap(Vector3 in_from, Vector3 in_to, bool in_isScrollLimit = true) {
		TweenPosition tween = transformMapDragPanel.GetComponent<TweenPosition>();
		if (tween == null) {
			tween = transformMapDragPanel.gameObject.AddComponent<TweenPosition>();
		}
		Vector3 scrollLimitVector = in_to;
		// The private FocusSpot passes false here, so zoom targets are not held to the base-zoom
		// limits.
		if( in_isScrollLimit == true){
			if ((int)scrollLimitVector.x > (int)limitLeft) {
				scrollLimitVector.x = limitLeft;
			}
			if ((int)scrollLimitVector.x < (int)limitRight) {
				scrollLimitVector.x = limitRight;
			}
			if ((int)scrollLimitVector.y < (int)limitTop) {
				scrollLimitVector.y = limitTop;
			}
			if ((int)scrollLimitVector.y > (int)limitBottom) {
				scrollLimitVector.y = limitBottom;
			}
		}
		tween.enabled = false;
		tween.from = in_from;
		tween.to = scrollLimitVector;
		tween.method = UITweener.Method.EaseInOut;
		tween.style = UITweener.Style.Once;
		tween.duration = smoothMoveMapTime;
		tween.eventReceiver = gameObject;
		// The finish callback is found by method name on this object. Input is locked right after
		// the tween starts and unlocked in OnSmoothMoveMapFinished.
		tween.callWhenFinished = "OnSmoothMoveMapFinished";
		tween.Reset();
		tween.enabled = true;
		SetDragPanelEnable(false);
		SetAllSpotIconTouchEnable(false);
	}
	private void MoveMap(Vector3 in_to){
		// The instant move locks input only when another page is active, and it always clamps to
		// the limits.
		if (pageSequencer.activePageId != (int)NewTourController.TourPage.SELECT_SPOT) {
			SetDragPanelEnable(false);
			SetAllSpotIconTouchEnable(false);
		}
		Vector3 scrollLimitVector = in_to;
		if ((int)scrollLimitVector.x > (int)limitLeft) {
			scrollLimitVector.x = limitLeft;
		}
		if ((int)scrollLimitVector.x < (int)limitRight) {
			scrollLimitVector.x = limitRight;
		}
		if ((int)scrollLimitVector.y < (int)limitTop) {
			scrollLimitVector.y = limitTop;
		}
		if ((int)scrollLimitVector.y > (int)limitBottom) {
			scrollLimitVector.y = limitBottom;
		}
		transformMapDragPanel.transform.localPosition = scrollLimitVector;
	}

	/**
	 * すべてのスポットアイコンのボタンイベント許可設定.
	 */
	private void SetAllSpotIconTouchEnable(bool in_isEnable){
		foreach(KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList){
			spotIcon.Value.SetTouchEnable(in_isEnable);
		}
	}

	/**
	 * すべてのスポットアイコンのNewアイコンの表示設定.
	 */
	private void SetDisplayAllSpotNewIcon(bool in_isEnable){
		foreach(KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList){
			spotIcon.Value.SetDisplayNewIcon(in_isEnable);
		}
	}

	/**
	 * すべてのスポットアイコンのスポット名の表示設定.
	 */
	private void SetDisplayAllSpotName(bool in_isEnable){
		foreach(KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList){
			spotIcon.Value.SetDisplaySpotName(in_isEnable);
		}
	}

	/**
	 * すべてのスポットアイコンの明滅演出の設定.
	 */
	private void SetAllSpotIconPlayEmphansis(bool in_isEnable){
		foreach(KeyValuePair<int, NewTourSpotIcon> spotIcon in spotIconList){
			spotIcon.Value.SetPlayEmphasisAnimation(in_isEnable);
		}
	}
	
	/**
	 * スクロールビューのドラッグ許可設定.
	 */
	public void SetDragPanelEnable(bool in_isEnable){
		dragPanelMap.enabled = in_isEnable;
		// A SpringPanel left by dragging is switched along with the panel, so it cannot keep
		// moving the map while input is locked.
		SpringPanel springPanel = transformMapDragPanel.GetComponent<SpringPanel>();
		if (springPanel != null) {
			springPanel.enabled = in_isEnable;
		}
	}

	/**
	 * スポットにマップをフォーカスする
	 */
	public void FocusSpot(int in_spotId){
		NewTourSpotIcon spot = spotIconList[in_spotId];
		FocusSpot(spot.zoomScale, spot.zoomPosition, true);
		spot.SetFocus();
	}
	/**
	 * スポットにマップをフォーカスする.
	 */
	private void FocusSpot(float in_zoomScale, Vector2 in_zoomPosition, bool in_isSmooth){
		Vector3 zoom;
		zoom.x = in_zoomScale;
		zoom.y = in_zoomScale;
		zoom.z = in_zoomScale;
		// New icons, spot names, blinking and touches are all turned off before zooming. setActive
		// turns them back on.
		SetAllSpotIconTouchEnable(false);
		SetDisplayAllSpotNewIcon(false);
		SetAllSpotIconPlayEmphansis(false);
		SetDisplayAllSpotName(false);
		if (in_isSmooth) {
			SmoothScaleMap(transformZoom.localScale, zoom);
			SmoothMoveMap(transformMapDragPanel.localPosition, in_zoomPosition, false);
		}else{
			ScaleMap(zoom);
			MoveMap(in_zoomPosition);
		}
	}

	/**
	 * 画面中央に一番近いのスポットアイコンを探す.
	 */
	private NewTourSpotIcon GetScreenCenterClosestSpotIcon(){
		NewTourSpotIcon retSpotIcon = null;
		
		if (spotIconList != null) {
			// Distance is measured from the world origin using world x and y. The strict < keeps
			// the first icon found on a tie, and a missing list returns null.
			float closestDistance = float.MaxValue;
			foreach( KeyValuePair<int, NewTourSpotIcon> value in spotIconList ) {
				// スポットアイコンの場所がスクリーン中央に近い奴を探す.
				Vector2 iconPosition;
				iconPosition.x = value.Value.transform.position.x;
				iconPosition.y = value.Value.transform.position.y;
				float distance = Vector2.Distance(Vector2.zero, iconPosition);
				if (distance < closestDistance) {
					closestDistance = distance;
					retSpotIcon = value.Value;
				}
			}
		}
		return retSpotIcon;
	}

	/**
	 * 今現在選択しているスポットを取得する.
	 */
	public NewTourSpotIcon GetSelectSpotIcon(){
		NewTourSpotIcon retIcon = null;
		int selectSpotId = GetTourSequencer().selectSpotId;
		// Returns null when the stored selection has no icon in the list.
		if(spotIconList.ContainsKey(selectSpotId)){
			retIcon = spotIconList[selectSpotId];
		}
		return retIcon;
	}

	/**
	 * 新エリア演出
	 */
	private void MoveNewSpotEffect(){
		NewTourSequencer sequencer = GetTourSequencer();
		Vector3 from = transformMapDragPanel.localPosition;
		// Uses the same offset as SetSpotIconInfo but aims at newSpotId, which must be in the
		// list.
		Vector3 to = -spotIconList[sequencer.newSpotId].transform.localPosition;
		to.y -= screenLimit.y;
		SmoothMoveMap(transformMapDragPanel.localPosition, to, true);
	}

	/**
	 * マップスクロール終了.
	 */
	private void OnSmoothMoveMapFinished(){
		// If another page took over during the tween, dragging and touches stay locked.
		if ( pageSequencer.activePageId == (int)NewTourController.TourPage.SELECT_SPOT) {
			SetDragPanelEnable(true);
			SetAllSpotIconTouchEnable(true);
		}
	}

	/**
	 * イベントボタンが押された.
	 */
	private void OnEventButton(){
		ObjectManager.Instance.sceneCon.onPushPanelTourEvent();
	}

	/**
	 * スポット一覧を開いた.
	 */
	private void OnSearchButton(){
		pageSequencer.NextSequence((int)NewTourController.TourPage.SEARCH_BAND);
	}


	#region INewTourSpotSelectイベント.
	/**
	 * スポットを選択した.
	 */
	public void OnSelectSpot(NewTourSpotInfo in_spotInfo, float in_zoomScale, Vector2 in_zoomPosition){
		if(seSelectSpot != null){
			playSE(seSelectSpot);
		}
		// 開放していないスポット.
		if (in_spotInfo.isRelease == false) {
			popOKWindow("このエリアはまだ未公開です。");
			return;
		}
        else if (in_spotInfo.isOpen == false) {
			popOKWindow("このエリアはまだ解放されていません。");
			return;
		}
		// The id is stored and the zoom started before NextSequence, so the next page sees the new
		// selection.
		GetTourSequencer().selectSpotId = in_spotInfo.id;
		FocusSpot(in_zoomScale, in_zoomPosition, true);
		this.pageSequencer.NextSequence((int)NewTourController.TourPage.SELECT_AREA);
	}
	#endregion
}
