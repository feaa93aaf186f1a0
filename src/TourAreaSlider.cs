/*
 * Finds which area button sits closest to a baseline object and makes it the active area.
 * SetActive stores the callback and the starting index, shifts the grid so that index is in view
 * and reports it. Afterwards Update checks every 0.2 seconds, but recomputes only on the first
 * check after Start or while ScrollAreaItem reports a touch. A new choice deactivates the previous
 * area button, activates the new one and passes the index to the callback; ScrollAreaItem reads
 * activeIndex to snap on release.
 */
using UnityEngine;
using System;

public class TourAreaSlider : SBRBehaviour {

	private const float WAIT_TIME = 0.2f;
	
	private Action<int> callback;

	public int activeIndex;                 //最終的にスナップするモノのindex
	public Transform baseLineObject;       //アクティブエリアの基準になるオブジェクト(ベースラインの座標のスナップされるかで判定)
	public GameObject areaParentObj;    //グリッドの親オブジェクト

	private float now_time = 0;
	private int nowActiveIndex;
	private int beforeActiveIndex;
	private bool activeSetFlg;

	public ScrollAreaItem scrollAreaItem;

	public void SetActive(int activeIndex, Action<int> callback) {
		this.callback = callback;
		this.activeIndex = activeIndex;
		DispMainArea( this.activeIndex );
	}
	void Start() {
		activeSetFlg = true;
	}

	/// <summary>
	/// メインエリアの情報を表示する処理
	/// </summary>
	void DispMainArea( int newIndex ) {
		//スタートアップ時の表示位置合わせ
		Vector3 grid_Pos = areaParentObj.transform.localPosition;
		// Moves the grid down one cell height per index; e.g. with cellHeight 200 and index 2 the
		// grid is lowered by 400.
		grid_Pos -= new Vector3(0,areaParentObj.GetComponent<UIGrid>().cellHeight * activeIndex,0);
		areaParentObj.transform.localPosition = grid_Pos;
		SetMainArea( newIndex );
	}
	
	/// <summary>
	/// メインウィンドウに表示するエリアを変更します
	/// </summary>
	void SetMainArea( int newIndex ) {
		#region メインに表示するエリアの変更関数
		if(activeIndex != newIndex)
		{
			activeIndex = newIndex;
		}
		// Always calls the callback, even when the index did not change, so SetActive must supply
		// a non-null callback before the first check.
		callback(activeIndex);
		#endregion
	}
	//baselineとの座標が近い方のtourmapを割り出す　それをアクティブなステージにする
	void Update() {
		now_time -= Time.deltaTime;
		// now_time starts at 0, so the first Update runs a check at once and then one every
		// WAIT_TIME seconds.
		if(now_time < 0) {
			now_time = WAIT_TIME;
			CheckActiveArea();
		}
	}

	void CheckActiveArea( ) {
		
		// activeSetFlg lets the first check after Start run without a touch; it is then cleared.
		if(activeSetFlg || scrollAreaItem.IsTouch()) {
			activeSetFlg = false;
			CreateNormalAreaButton point = null;
			CreateEventAreaButton eventPoint = null;
			float shorterDist = 999999;
			GameObject targetObj = null;
			int new_activeIndex = 0;
			int myIndex = 0;
			//全てのエリアをチェック
			for(int ii = 0; ii < areaParentObj.transform.childCount; ii++) {
				GameObject wk = areaParentObj.transform.GetChild(ii).gameObject;
				//エリアじゃない子供はスキップ
				if (wk.GetComponent<CreateNormalAreaButton>() != null)
				{
					point = wk.GetComponent<CreateNormalAreaButton>();
					myIndex = point.GetMyIndex();
				}
				else if (wk.GetComponent<CreateEventAreaButton>() != null)
				{
					eventPoint = wk.GetComponent<CreateEventAreaButton>();
					myIndex = eventPoint.GetMyIndex();
				}
				else
				{
					continue;
				}

				//メインエリアに出しているオブジェクトとの距離を算出
				float distance = Mathf.Abs( areaParentObj.transform.localPosition.y + wk.transform.localPosition.y); //親のローカルから、自分のローカルを反映させる
				// The distance is |(parent Y + child Y) + baseline Y| in local positions; e.g.
				// parent -100, child 240 and baseline 0 give 140. A child is only chosen if it is
				// closer than 999999.
				float shorterDist_ = Mathf.Abs( distance + baseLineObject.localPosition.y);    //子の座標が親の座標にきたら、ベースラインの座標と計算して距離を算出
				//ベースラインオブジェクトとの距離が近いオブジェクトとそのインデックスを保存
				if (shorterDist_ < shorterDist)
				{
					targetObj = wk;
					new_activeIndex = myIndex;
					shorterDist = shorterDist_;
				}
			}
			//距離が近いオブジェクトの情報を、メインに設定するオブジェクトとします
			if (targetObj != null)
			{
				//現在のエリアと直前のエリアは今後使用する
				beforeActiveIndex = nowActiveIndex;
				nowActiveIndex = new_activeIndex;
				//全てのエリアをチェックして入る
				for (int ii = 0; ii < areaParentObj.transform.childCount; ii++)
				{
					GameObject wk = areaParentObj.transform.GetChild(ii).gameObject;
					int childIndex = -1;
					if (wk.GetComponent<CreateNormalAreaButton>() != null)
					{
						CreateNormalAreaButton tourAreaObject = wk.GetComponent<CreateNormalAreaButton>();
						childIndex = tourAreaObject.GetMyIndex();
						if (childIndex == beforeActiveIndex)
						{
							// For each child, deactivation is checked before activation, so a
							// child whose index did not change ends up active.
							tourAreaObject.SetUnActiveObject();
						}
						if (childIndex == nowActiveIndex)
						{
							tourAreaObject.SetActiveObject();
						}
					}
					if (wk.GetComponent<CreateEventAreaButton>() != null)
					{
						CreateEventAreaButton tourAreaObject = wk.GetComponent<CreateEventAreaButton>();
						childIndex = tourAreaObject.GetMyIndex();
						if (childIndex == beforeActiveIndex)
						{
							tourAreaObject.SetUnActiveObject();
						}
						if (childIndex == nowActiveIndex)
						{
							tourAreaObject.SetActiveObject();
						}
					}


				}
				SetMainArea(new_activeIndex);
			}
		}
		

	}
}
