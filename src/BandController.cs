/*
 * Runs the band menu. On activation it loads the full character list once through a master-data
 * prefab, whose result arrives in setAllCharaList, and then builds the band top panel. Screen
 * changes go through SetNextMenu and SetBackMenu. These instantiate the new panel, start the slide
 * animation against the panel held in activeObject, flag that old panel to end, and point the
 * header's back button at OnPushBackButton. The state field records which screen is shown, and
 * OnPushBackButton reads it to choose where to return.
 */
using UnityEngine;

public class BandController : RootController{
	private const string BAND_TOP_PREFAB 		= "121_BandTop";
	private const string BAND_LIST_PREFAB 		= "122_BandList";
	private const string BAND_DETAIL_PREFAB 	= "123_BandDetail";
	
	private const string TRAINING_PATH			= "1_Training/";
	private const string BAND_DETAIL_PATH		= "3_BandDetail/";
	
	/// <summary>
	/// Passed with each panel's header to callBackButton; the string must stay equal to the name of
	/// OnPushBackButton.
	/// </summary>
	private const string BACK_FUNC_NAME			= "OnPushBackButton";
	
	/// <summary>
	/// Button numbers that OnPushButton switches on; any other number only logs.
	/// </summary>
	private const int PUSH_TRAINING_BUTTON		= 0;
	private const int PUSH_EVOLUTION_BUTTON		= 1;
	private const int PUSH_BAND_LIST_BUTTON		= 2;
	
	public enum BAND_STATE
	{
		TRAINING = 0,
		BAND_TOP,
		BAND_LIST,
		BAND_DETAIL,
	}
	public BAND_STATE state;
	
	public GameObject activeObject;			// 現在のパネルを記録する
	private GameObject trainingObject;		// トレーニングのオブジェクト
	
	private BandInfo myBand;
	
	// オールキャラ格納庫
	private CharaInfo[] allCharaArray;
	
	/// <summary>
	/// The character array is fetched only on the first call; later calls reuse the cached array
	/// and go straight to the top panel.
	/// </summary>
	public void setActive() {
		Messages.DebugLog ("BandController::setActive");
		state = BAND_STATE.BAND_TOP;				// 状態遷移,とりあえずバンドTOP画面
		
		// チェックしてキャラ情報がなければ作成デー君から作る
		if(allCharaArray == null) {
			Messages.DebugLog("create allCharaArray");
			CreateAllCharaArray();
		} else {
			Messages.DebugLog("exist allCharaArray");
			CreateBandTop();
		}
	}
	
	void CreateAllCharaArray() {
		// The master-data object is created as a child and given this gameObject. setAllCharaList
		// is the method that stores its result and continues to CreateBandTop, so the top panel
		// appears only after that callback.
		GameObject dat_master = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatMaster", gameObject);
		dat_master.GetComponent<scene_Controller_MasterDat> ().get_chara_list(this.gameObject);
	}
	
	/// <summary>
	/// API連携データ作成処理を呼び出したObjectからデータを受け取る
	/// </summary>
	/// <param name="i_allchara"></param>
	public void setAllCharaList(CharaInfo[] i_allchara)
	{
		allCharaArray = i_allchara;
		CreateBandTop();
	}
	
	#region TOP-MENU-BUTTON
	/// <summary>
	/// ボタン見分けて次の画面を作成する
	/// </summary>
	/// <param name="pushButtonNum"></param>
	public void OnPushButton(int pushButtonNum) {
		
		switch(pushButtonNum) {
		case PUSH_TRAINING_BUTTON:
			Messages.DebugLog("Go to Training");
			
			// The training and evolution panels replace the top panel outright: the old panel is
			// destroyed directly after the new one is set up. The band list case only flags it
			// through SetNextMenu.
			GameObject obj = SetNextMenu(TRAINING_PATH, "01_TrainingPanel", true);
			obj.GetComponent<BandController_Training>().setActive();
			
			Destroy(activeObject);
			break;
		case PUSH_EVOLUTION_BUTTON:
			Messages.DebugLog("Go to Evolution");
			
			int charaNum = (int)band_Controller_charaSelect.TYPE_SYURUI.EVOLUTE;
			GameObject evolveObj = SetNextMenu(string.Empty, "201_BandSelect", true);

			evolveObj.GetComponent<band_Controller_charaSelect>().setActive(charaNum);
			
			Destroy(activeObject);
			break;
		case PUSH_BAND_LIST_BUTTON:
			Messages.DebugLog("Go to BandList");
			state = BAND_STATE.BAND_LIST;
			
			activeObject = SetNextMenu(BAND_DETAIL_PATH, BAND_LIST_PREFAB, true);
			activeObject.GetComponent<BandList>().SetActive();

			break;
		default:
			Messages.DebugLog("error data...");
			break;
		}
	}
	#endregion
	
	#region BAND_LIST-PART
	/// <summary>
	/// Keeps the chosen band in myBand and opens the detail panel for it; OnPushBackButton later
	/// returns from this state to the band list.
	/// </summary>
	public void SelectBand(BandInfo band) {
		Messages.DebugLog("SelectBand");
		
		myBand = band;
		state = BAND_STATE.BAND_DETAIL;			// 状態遷移
		activeObject = SetNextMenu(BAND_DETAIL_PATH, BAND_DETAIL_PREFAB, true);
		activeObject.GetComponent<BandDetail>().SetActive(myBand);
	}
	#endregion
	
	#region MenuButton
	/// <summary>
	/// バンドトップ用の初期化処理
	/// </summary>
	void CreateBandTop() {
		Messages.DebugLog("CreateBandTop");
		
		activeObject = InstantiateObjects("Prefabs/2_BandItems/", BAND_TOP_PREFAB, gameObject);
		activeObject.GetComponent<BandTop>().SetActive();
		
		// The top panel is not built through SetNextMenu, so its header's back button is wired
		// here directly.
		callBackButton(activeObject.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, true, true);
	}
	
	/// <summary>
	/// 次の画面を表示
	/// </summary>
	/// <param name="prefabName"></param>
	GameObject SetNextMenu(string additionalPath, string prefabName, bool header_flg) {
		// Callers store the returned panel in activeObject themselves, so the current panel must
		// be read first. On the first screen it can be null, and then nothing is flagged.
		GameObject old_obj = activeObject;				// 古いパネルの登録
		GameObject new_obj = InstantiateObjects("Prefabs/2_BandItems/" + additionalPath, prefabName, gameObject);
		
		onMoveItems_StartMove(new_obj, old_obj);
		
		// 古いオブジェクトがあればEndFlgを建てる
		if(old_obj != null) {
			old_obj.GetComponent<common_Controller>().endFlg = true;
		}
		
		// ヘッダー指定が入っていれば指定したヘッダーにする
		callBackButton(new_obj.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, header_flg, true);
		
		return new_obj;
	}
	
	/// <summary>
	/// 戻る画面を表示
	/// </summary>
	/// <param name="prefabName"></param>
	GameObject SetBackMenu(string additionalPath, string prefabName, bool header_flg) {
		// Same steps as SetNextMenu, but with the end-move animation used for going back.
		GameObject old_obj = activeObject;				// 古いパネルの登録		
		GameObject new_obj = InstantiateObjects("Prefabs/2_BandItems/" + additionalPath, prefabName, gameObject);
		
		onMoveItems_EndMove(new_obj, old_obj);
		
		// 古いオブジェクトがあればEndFlgを建てる		
		if(old_obj != null) {
			old_obj.GetComponent<common_Controller>().endFlg = true;
		}
		
		// ヘッダー指定が入っていれば指定したヘッダーにする	
		callBackButton(new_obj.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, header_flg, true);
		
		return new_obj;
	}
	
	/// <summary>
	/// 閉じるボタンを押したとき、メインメニューに戻る→戻った先でActive
	/// なおbandDetailは閉じるボタンがない
	/// </summary>
	public void OnPushBackButton() {
		Messages.DebugLog("BandController::OnPushBackButton");

		Messages.DebugLog("now state : " + state);
		
		// BAND_TOP leaves to the home panel, TRAINING and BAND_LIST rebuild the top panel, and
		// BAND_DETAIL rebuilds the band list with its header flag set.
		switch(state) {
		case BAND_STATE.BAND_TOP:
			ObjectManager.Instance.sceneCon.onPushPanelHome();
			break;
		case BAND_STATE.TRAINING:
			activeObject = SetBackMenu(string.Empty, BAND_TOP_PREFAB, false);
			activeObject.GetComponent<BandTop>().SetActive();
			state = BAND_STATE.BAND_TOP;
			break;
		case BAND_STATE.BAND_LIST:
			activeObject = SetBackMenu(string.Empty, BAND_TOP_PREFAB, false);			// 同上
			activeObject.GetComponent<BandTop>().SetActive();
			state = BAND_STATE.BAND_TOP;
			break;
		case BAND_STATE.BAND_DETAIL:
			activeObject = SetBackMenu(BAND_DETAIL_PATH, BAND_LIST_PREFAB, true);
			activeObject.GetComponent<BandList>().SetActive();
			state = BAND_STATE.BAND_LIST;
			break;
		default:
			break;
		}
		
		Messages.DebugLog("new state : " + state);
	}
	#endregion
	
	#region 値渡し用
	/// <summary>
	/// オールキャラクター用の配列を渡す
	/// </summary>
	/// <returns></returns>
	public CharaInfo[] GetAllCharaArray() {
		// Returns null until setAllCharaList has run.
		return allCharaArray;
	}
	#endregion
	
	/// <summary>
	/// バンドトップに戻るだけの処理を行う
	/// </summary>
	/// <param name="nowActiveObject"></param>
	public void BackBandTop(GameObject nowActiveObject)
	{
		// The caller's panel is made current first, so SetBackMenu animates away from it and flags
		// it to end; the returned top panel then becomes current.
		activeObject = nowActiveObject;
		activeObject = SetBackMenu(string.Empty, BAND_TOP_PREFAB, false);
	}
}
