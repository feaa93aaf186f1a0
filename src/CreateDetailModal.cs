/*
 * Shows a modal strip of character icons together with the name and profile of the selected one.
 * SetActive builds one icon per character, shifts the strip so the last character is selected, and
 * shows the modal. Each frame, Update steps a strip slide started by the prev or next buttons.
 * Every WAIT_TIME seconds it also checks whether the draggable panel has moved and, if so, selects
 * the icon nearest the zero point. activeCharaIndex is shared by the buttons, the drag check and
 * SetActivePageButton, which hides prev at the first index and next at the last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 強化キャラ一覧からキャラクター詳細を見る処理用
/// ※今回はBandCreateのみ使用する
/// </summary>
public class CreateDetailModal : common_Controller {
	/// <summary>
	/// Multiplied by the grid cell width in SetCharaPos to give the signed slide distance.
	/// </summary>
	private const int PREV = -1;					// キャラ一覧を右へ動かす時の数値
	private const int NEXT = 1;						// キャラ一覧を左へ動かす時の数値
	private const float WAIT_TIME = 0.2f;			// チェック処理間隔
	
	// 料理タブ関連
	private UIAtlas myBandAtlas;					// アトラス先					
	
	// ドラッグアンドドロップ変数
	public Transform t_DraggablePanel;				// ドラッグアンドドロップ対象のオブジェクト
	
	// 強化状況
	public GameObject charaParentObj;				// キャラクター親オブジェクト
	public UILabel evolvNumberLabel;				// 進化回数情報
	public UILabel charaNameLabel;					// キャラクター名
	public UILabel charaDescriptionLabel;			// キャラクタープロフィール
	public GameObject prevCharaButton;				// キャラ一覧左移動ボタン
	public GameObject nextCharaButton;				// キャラ一覧右移動ボタン
	
	private int maxCharaIndex;						// キャラクター最大個数
	private int activeCharaIndex;					// 現在選択キャラクター番号
	private CharaInfo[] myBandCharaArray;			// 表示情報
	
	private System.Action CallBack;					// CallBack先
	
	// charaList-移動処理用変数
	private bool moveFlg;							// 移動処理フラグ
	/// <summary>
	/// moveX is the per-frame step, endX the absolute total distance and totalMoveX the distance
	/// moved so far; Update stops once totalMoveX reaches endX.
	/// </summary>
	private Vector3 moveX = Vector3.zero;
	private float endX;
	private float totalMoveX;
	
	// ドラッグアンドドロップ変数
	private Vector3 dragPosBk;						// dragObjのPos情報を中央揃えの調整に使用する
	
	private float now_time;							// 位置調整用：キューを取れるかチェックする

	/// <summary>
	///  処理開始
	/// </summary>
	void Start () {
		// Recording the start position means CheckActiveChara does nothing until the panel is
		// dragged.
		dragPosBk = t_DraggablePanel.localPosition;
	}
	
	/// <summary>
	/// 毎フレーム処理
	/// </summary>
	void Update () {
		checkEnd();
		
		if (moveFlg) {
			// Example: cellWidth 200 with NEXT gives a 40-unit step, so every icon child moves
			// left 40 per frame and the slide stops after five steps at 200. Children without
			// CreateCharaIcon stay put.
			if(totalMoveX < endX) {
				for(int i =0; i<charaParentObj.transform.childCount; i++) {
					if(charaParentObj.transform.GetChild(i).GetComponent<CreateCharaIcon>() != null) {
						charaParentObj.transform.GetChild(i).localPosition -= moveX;						
					}
				}
				totalMoveX += Mathf.Abs(moveX.x);
			} else {
				moveFlg = false;
			}
		}
		
		now_time -= Time.deltaTime;
		if(now_time < 0) {
			now_time = WAIT_TIME;
			CheckActiveChara();
		}
	}
	
	/// <summary>
	/// 強化詳細状況初期化処理
	/// </summary>
	/// <param name="bandAtlas">表示用のアトラス</param>
	/// <param name="charaList">表示するキャラクター一覧</param>
	/// <param name="callbackClose">CallBack用：OnPushCloseで実行する</param>
	public void SetActive(UIAtlas bandAtlas, List<CharaInfo> charaList, System.Action callbackClose) {
		
		Messages.DebugLog("CreateDetailModal::SetActive");
		
		CallBack = callbackClose;
		
		myBandAtlas = bandAtlas;
		myBandCharaArray = charaList.ToArray();
		maxCharaIndex = myBandCharaArray.Length - 1;
		
		// Any value unlike a real index makes the first SetMainChara call see a change and fill
		// the labels.
		activeCharaIndex = 9999;			// 変なところから始める
		
		int chara_num = myBandCharaArray.Length - 1;			// 選択したキャラクターのIndexにする
		
		MakeCharaItems();		
		
		DispMainChara(chara_num);
		
		SetActivePageButton();
		
		onModal_Appear();
	}
		
	#region キャラ一覧作成
	/// <summary>
	/// キャラクターアイテムを作成する
	/// </summary>
	void MakeCharaItems() {
		Messages.DebugLog("MakeCharaItems");
		int counter = 0;
		// counter gives each icon its array index, which CheckActiveChara reads back with
		// GetMyIndex.
		float ratio = 0.7f;
		foreach(CharaInfo info in myBandCharaArray) {
			GameObject obj = InstantiateObjects("Prefabs/2_BandItems/", "chara_sprite", charaParentObj);
			obj.GetComponent<CreateCharaIcon>().SetActive(myBandAtlas, counter, info, ratio);
			obj.GetComponent<CreateCharaIcon>().SetSpriteDepth(27);
			counter++;
		}
		
		StartCoroutine (wait_reposition(charaParentObj));
	}
	#endregion
	
	#region キャラ一覧更新処理
	/// <summary>
	/// キャラクター一覧を表示し、中央のキャラクターの状況を表示する
	/// </summary>
	/// <param name="charaIndex">アクティブキャラクターの番号</param>
	void DispMainChara(int charaIndex) {
		Messages.DebugLog("DispMainChara");
		
		Vector3 addVect3 = charaParentObj.transform.localPosition;
		// Shifts the strip left by one cell per index; for example, cellWidth 200 and index 4 move
		// it 800 units, bringing that icon to where the first one stood.
		addVect3 -= new Vector3(charaParentObj.GetComponent<UIGrid>().cellWidth * charaIndex, 0, 0);

		charaParentObj.transform.localPosition = addVect3;
		
		SetMainChara(charaIndex);
	}
	
	/// <summary>
	/// ActiveCharaIndexを変更する
	/// ※キャラクター一覧を更新し、選択キャラクター情報も更新する
	/// </summary>
	/// <param name="charaIndex"></param>
	void SetMainChara(int charaIndex) {
		// Labels are refilled only when the index changes, but the page buttons are refreshed
		// every time.
		if(activeCharaIndex != charaIndex) {
			activeCharaIndex = charaIndex;
			SetMainCharaInfo(charaIndex);
		}

		SetActivePageButton();
	}
	
	
	/// <summary>
	/// ActiveCharaIndexから情報を読み取って見てDisplayする
	/// </summary>
	void SetMainCharaInfo(int activeCharaIndex) {
		CharaInfo activeCharaInfo = myBandCharaArray[activeCharaIndex];
		charaNameLabel.text 		= activeCharaInfo.name;
		charaDescriptionLabel.text 	= activeCharaInfo.profile;
	}
	#endregion
	
	#region アクティブキャラクター番号選出
	/// <summary>
	/// 現在アクティブなキャラクターを取得して、適用する
	/// </summary>
	void CheckActiveChara() {
		if(t_DraggablePanel.localPosition != dragPosBk) {		// 変化が会った場合

			float minDis = 999999.0f;
			Transform nearTrans = null;
			int tmpIndex = 0;
			
			for(int i = 0; i < charaParentObj.transform.childCount; i++) {
				Transform item = charaParentObj.transform.GetChild(i);
				if(item.GetComponent<CreateCharaIcon>() != null) {
					// Adds the drag panel, strip and icon x offsets; the icon whose sum is closest
					// to zero wins, and on a tie the earlier child stays.
					float _dis = Mathf.Abs(t_DraggablePanel.localPosition.x + charaParentObj.transform.localPosition.x + item.localPosition.x);
					if(_dis < minDis) {
						nearTrans = item;
						tmpIndex = item.GetComponent<CreateCharaIcon>().GetMyIndex();
						minDis = _dis;
					}
				}
			}
			
			if (nearTrans != null) {			// Nullのはずがなかった...
				// SetActiveCharaを変更する
				SetMainChara(tmpIndex);
			}
			
			// 記録を更新する
			dragPosBk = t_DraggablePanel.localPosition;
		}
		
	}
	#endregion
	
	#region アニメーションボタン処理
	/// <summary>
	/// 閉じるボタンを押したとき
	/// </summary>
	void OnPushClose() {
		Messages.DebugLog("OnPushClose");
		
		// The callback runs before the modal hides.
		CallBack();
		onModal_Hide();
	}
	
	void OnPushStyleChange() {
		Messages.DebugLog("OnPushStyleChange");

	}
	
	void OnPushPrevChara() {
		Messages.DebugLog("OnPushPrevChara");
		
		// The target index is taken from the current one before SetMainChara changes it;
		// SetCharaPos only starts the slide, which Update then plays out.
		int charaIndex = activeCharaIndex - 1;
		Messages.DebugLog("prev_num = " + charaIndex);
		
		
		SetCharaPos(PREV);
		SetMainChara(charaIndex);
	}

	void OnPushNextChara() {
		Messages.DebugLog("OnPushNextChara");
		
		int charaIndex = activeCharaIndex + 1;
		Messages.DebugLog("next_num : " + charaIndex);
		
		
		SetCharaPos(NEXT);
		SetMainChara(charaIndex);
	}
	#endregion
	
	#region 各種処理
	/// <summary>
	/// キャラ移動の処理
	/// </summary>
	/// <param name="val"></param>
	void SetCharaPos(int val) {
		totalMoveX = 0;
		endX = charaParentObj.GetComponent<UIGrid>().cellWidth * val;
		
		// The distance is split into five steps; moveX keeps the sign for direction, while endX is
		// made positive for the comparison in Update.
		float _tmp = endX / 5;
		moveX = new Vector3(_tmp, 0, 0);
		
		endX = Mathf.Abs(endX);

		moveFlg = true;
	}
	
	/// <summary>
	/// ページ送りボタンの感じを変える
	/// </summary>
	void SetActivePageButton() {

		
		// Example with three characters: index 0 hides prev, 2 hides next, and 1 shows both; with
		// one character, both are hidden.
		if(activeCharaIndex == 0) {
			prevCharaButton.SetActive(false);
		} else {
			prevCharaButton.SetActive(true);
		}
		
		if(activeCharaIndex == maxCharaIndex) {
			nextCharaButton.SetActive(false); 
		} else {
			nextCharaButton.SetActive(true);
		}
	}
	#endregion
}
