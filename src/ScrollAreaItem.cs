/*
 * Lets the user drag a vertical grid of area buttons and snaps the grid when the button is
 * released. Update turns presses of mouse button 0 that hit the touch target into per-frame Y
 * deltas, which it adds to the grid's local position. On release it reads
 * TourAreaSlider.activeIndex and tweens the grid so the matching child lines up with the slider's
 * baseline. TourAreaSlider in turn polls IsTouch to decide when to recompute the active area, so
 * the two components share the active index in both directions.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollAreaItem : SBRBehaviour {

	public TourAreaSlider areaSlider;
	private int activeObjectIndex;   //メインエリアのオブジェクトIndex
	public UIPanel panel;
	public TweenPosition tweenPosition;
	public Transform t_scrollGrid;  //スクロールさせる親Transform

	private Camera mainCamera;		  //スワイプ用カメラ
	public GameObject touchRangeObject;  //タッチ判定のターゲットオブジェクト
	/// <summary>
	/// Filled from the panel's clip range in Awake.
	/// </summary>
	private Vector4 touchRange = Vector4.zero;  //タッチ範囲(x,y,width,height) ※ピクセルで表示

	private List<GameObject> childObjectList = new List<GameObject>();  //子のオブジェクト
	private bool isScrollDown;  //下にスクロールさせようとしているか
	private bool isScrollUp;    //上にスクロールさせようとしているか

	private Vector3 touchPos = Vector3.zero;  //現在のタッチポジション
	private Vector3 touchPosBk = Vector3.zero; //前回のタッチポジション
	private bool onTouchFirstFlg;  //最初にタッチをするフレーム
	private bool onTouchFlg;  //タッチ中のフレーム
	private bool onReleaseFlg;  //離したやつ

	void Awake()
	{
		touchRange = panel.clipRange;
		//スワイプコンポーネント用カメラ取得
		GameObject mainCameraObj = GameObject.FindWithTag("FrontCamera");
		// Needs an object tagged FrontCamera in the scene; its camera casts the touch ray.
		mainCamera = mainCameraObj.GetComponent<Camera>();
		tweenPosition.enabled = false;
	}
	
	void Update ()
	{
		//クリックしたフレームを記録し、クリック座標が所定の位置であれば移動フラグを立てる
		if (Input.GetMouseButtonDown(0))
		{
			touchPos = Input.mousePosition;  //現在のタッチポジション取得
			// A drag only starts when the ray from the press hits the touch target object.
			onTouchFirstFlg = OnTouchRange();
		}
		//移動情報を記録するため、前回与えられたタッチ情報を取得
		if (onTouchFirstFlg)
		{
			// Copies the press position into the previous position, so the first drag frame has a
			// delta of zero.
			touchPosBk = touchPos;
			onTouchFirstFlg = false;
			onTouchFlg = true;
		}
		//マウスボタンを離したらクリックフラグを解除
		if (Input.GetMouseButtonUp(0))
		{
			onTouchFlg = false;
			// Any release of button 0 requests a snap, whether or not the press began inside the
			// touch target.
			onReleaseFlg = true;
		}
		//タッチ中のみ処理する
		if(onTouchFlg)
		{ 	
			touchPos = Input.mousePosition;  //現在のタッチポジション取得
			// The pixel delta since the last frame is added directly to the grid's local Y; e.g.
			// moving from y 300 to 280 gives -20, so isScrollDown is true and the grid moves down
			// 20 units.
			float Ypos = touchPos.y - touchPosBk.y;   //現在と前回の座標の距離からピクセル移動距離を取得
			
			//移動量(方向)から下方向にスクロールさせようとしているか、上方向かを判定
			isScrollDown = Ypos < 0;
			isScrollUp = Ypos > 0;
			AdjustmentTouchPos();  //移動角度調整
			
			//スワイプポジションを反映
			Vector3 stackPos = t_scrollGrid.localPosition;
			t_scrollGrid.localPosition = new Vector3(stackPos.x, stackPos.y + Ypos, stackPos.z);
		}
		//ベースラインにエリアをスナップさせる
		if (onReleaseFlg)
		{
			// Takes the index the slider last picked as nearest to the baseline; the snap target
			// is the child that reports that index.
			activeObjectIndex = areaSlider.activeIndex;
			onReleaseFlg = false;
			SetChildObject();
		}
		//直前のタッチポジション更新
		touchPosBk = touchPos;
	}
	//子のオブジェクト移動
	private void SetChildObject()
	{
		Transform targetTransform = null;
		//子オブジェクトのIndexをチェック
		foreach (Transform wk in t_scrollGrid)
		{
			int myIndex = -1;
			if (wk.GetComponent<CreateNormalAreaButton>() != null)
			{
				CreateNormalAreaButton tourAreaObject = wk.GetComponent<CreateNormalAreaButton>();
				myIndex = tourAreaObject.GetMyIndex();
			}
			else if (wk.GetComponent<CreateEventAreaButton>() != null)
			{
				CreateEventAreaButton tourAreaObject = wk.GetComponent<CreateEventAreaButton>();
				myIndex = tourAreaObject.GetMyIndex();
			}


			// Children without either area button component keep index -1, and if several children
			// match, the last one wins. If none matches, the offset below stays zero and the grid
			// origin is aligned instead.
			if (myIndex == activeObjectIndex)
			{
				//一致したTransform情報を取得し、以下の処理にて移動させる
				targetTransform = wk;
			}
		}
		//ターゲットの移動量を取得
		Vector3 baseLineObjPos = areaSlider.baseLineObject.localPosition;
		//ターゲットの移動量を取得
		//メインのTransformからの、アクティブイベントオーナーの距離量を取得
		Vector3 activeAreaOffset = new Vector3(0,0,0);
		if(targetTransform != null)
		{
			activeAreaOffset = targetTransform.localPosition;
		}
		Vector3 targetPos = t_scrollGrid.TransformPoint(activeAreaOffset);
		//グローバル上でのアクティブオブジェクトとベースライン間の距離を取得 
		//ベースラインのTransform座標を取得
		Vector3 slidePosition = areaSlider.transform.TransformPoint(baseLineObjPos);  //ベースラインの座標
		// This is the world-space gap between the baseline and the target; shifting the grid's Y
		// by this amount puts the target on the baseline.
		float offsetY = slidePosition.y - targetPos.y; //ベースラインとアクティブエリアの距離
		//子のポジション算出
		Vector3 childPos = t_scrollGrid.TransformPoint(t_scrollGrid.localPosition); ;  //Y座標取得すため、スワイプさせる子の座標取得
		//子をドラッグする位置を獲得
		Vector3 gridColliderPos = new Vector3(0, (childPos.y + offsetY));      //Y座標をドラッグ位置に変更　Z軸は固定
		//ドラッグ位置をTransform情報に置き換える(そのままだとlocalPositionにTransform情報入れちゃうため)
		Vector3 targetChildPos = t_scrollGrid.InverseTransformPoint(gridColliderPos);        
		
		//TweenPositionの必要情報設定
		Vector3 from = t_scrollGrid.localPosition;
		tweenPosition.from = from;
		tweenPosition.to = targetChildPos;
		// The snap animation lasts 0.2 seconds and starts from the grid's current local position.
		tweenPosition.duration = 0.2f;

		//Tween情報更新
		UITweener.Begin<TweenPosition>(t_scrollGrid.gameObject, tweenPosition.duration);
		tweenPosition.enabled = true;
	}


	/// <summary>
	/// 移動量補有効座標の判定をする
	private void AdjustmentTouchPos()
	{
		GameObject gridTargetObj = null;
		if (gridTargetObj == null)
		{
			return;
		}

		Vector3 areaObjectWorldPos = areaSlider.transform.TransformPoint(areaSlider.baseLineObject.localPosition);  //グローバル座標のアクティブエリアのY座標
		Vector3 gridObjWorldPos = t_scrollGrid.TransformPoint(gridTargetObj.transform.localScale);  //グローバル座標のグリッドのY座標
		Vector3 gridTarWorldPos = t_scrollGrid.TransformPoint(gridTargetObj.transform.localPosition);  //グローバル座標のグリッドターゲットのY座標
		//下限、上限の座標判定をとるため、座標の絶対値を取る
		float baseLineY = Mathf.Abs(areaObjectWorldPos.y + gridObjWorldPos.y);
		float gridLineY = Mathf.Abs(gridTarWorldPos.y);
		bool gridLineLimit = baseLineY < gridLineY;
		//下限、上限チェック
		if(gridTargetObj.transform.localPosition.y == 0 && isScrollDown && gridLineLimit)
		{
			//下限
			Messages.DebugLog("bottom limit!!");
			touchPos = touchPosBk;
		}
		UIGrid gridInfo = t_scrollGrid.GetComponent<UIGrid>();
		if(gridTargetObj.transform.localPosition.y == (gridInfo.cellHeight * t_scrollGrid.childCount) && isScrollUp && gridLineLimit)
		{
			//上限
			Messages.DebugLog("top limit!!");
			touchPos = touchPosBk;
		}
	}

	private bool OnTouchRange()
	{
		bool onMyTouch = false;
		Ray ray = mainCamera.ScreenPointToRay(touchPos);
		RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction);
		foreach( RaycastHit wk in hits)
		{
			// Matches by object name, so any hit object with the same name as the touch target
			// counts.
			if(wk.transform.name == touchRangeObject.name)
			{
				onMyTouch = true;
				break;
			}
		}
		return onMyTouch;
	}

	public bool IsTouch() {
		// True from a valid press until its release; TourAreaSlider uses this to keep recomputing
		// the active area while dragging.
		return onTouchFlg;
	}

	private void EndTweenMove()
	{
		tweenPosition.enabled = false;
	}
}
