/*
 * Drives the band menu's top panel. setActive builds the 20_PanelSelect list under this object,
 * and each onPush handler spawns a sub-screen prefab ("201_BandSelect" for power-up or evolution,
 * "241_ItemSelect" for selling) and slides it in over the panel with onMoveItems_StartMove. The
 * archive and trophy handlers only move the panel out; endArchive and endTrophy bring it back from
 * endPosition.x to x 0 and recheck its badge. The power-up and evolution tutorial modals are each
 * shown once, gated on PlayerPrefs keys that their end callbacks set to 1.
 */
using UnityEngine;

public class band_Controller : RootController {

	/// <summary>
	/// Mode values passed to band_Controller_charaSelect.setActive through btnStatus: 2 selects
	/// power-up and 3 selects evolution.
	/// </summary>
	public int BAND_HENSEI = 1;
	public int CHARA_ENCHANT = 2;
	public int CHARA_EVOLV = 3;
	private int item_cnt_Band;

	//チュートリアルフラグ管理
	private const int CALL_TUTORIAL_ENCHANT = 1;
	private const int CALL_TUTORIAL_EVOLV = 2;
	
	/// <summary>
	/// Records which tutorial modal was opened last; callTutorialModal_Enchant sets it to
	/// CALL_TUTORIAL_ENCHANT and callTutorialModal_Evolv sets it to CALL_TUTORIAL_EVOLV.
	/// </summary>
	private int call_tutorial_status;
	
	//食材アイテム移行用フラグ
	private int fromStatus;

	public float setlength = 300;

	void Start () {
	}

	public void CallHeader()
	{
		callBackButton (false);
	}

	public void setActive(){
		//リストのアイテム情報設置
		GameObject objp = InstantiateObjects ( "Prefabs/2_BandItems/", "20_PanelSelect",gameObject);
		objp.GetComponent<band_Controller_TopList>().setActive(gameObject);
		
		callBackButton (false);
		// 1 is the BAND_HENSEI value, marking the top list as the current screen.
		btnStatus = 1;
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd ();
	}

	public void gridMenu(){}
	

	
	public void onPushPowerup(){

		//キャラパワーアップ
		btnStatus = CHARA_ENCHANT;
		InstantiateObjects ("Prefabs/2_BandItems/","201_BandSelect",gameObject);
		// The lookup is by name, so the new child must carry the prefab's name for this lookup and
		// the next one to find it.
		transform.FindChild ("201_BandSelect").GetComponent <band_Controller_charaSelect>().setActive(btnStatus);
		
		GameObject powerUpItems = transform.FindChild ("201_BandSelect").gameObject;
		onMoveItems_StartMove (powerUpItems,transform.FindChild ("20_PanelSelect").gameObject);
	}

	public void onPushEvolution(){
		//キャラ進化
		btnStatus = CHARA_EVOLV;
		InstantiateObjects ("Prefabs/2_BandItems/","201_BandSelect",gameObject);
		transform.FindChild ("201_BandSelect").GetComponent <band_Controller_charaSelect>().setActive(btnStatus);
		
		GameObject evolItems = transform.FindChild ("201_BandSelect").gameObject;
		//キャラ選択画面情報
		onMoveItems_StartMove (evolItems,transform.FindChild ("20_PanelSelect").gameObject);
	}

	public void onPushItemSell()
	{
		InstantiateObjects ("Prefabs/2_BandItems/", "241_ItemSelect",gameObject);
		transform.FindChild ("241_ItemSelect").GetComponent<band_Controller_ItemSell> ().setActive ();
		onMoveItems_StartMove (transform.FindChild("241_ItemSelect").gameObject,transform.FindChild ("20_PanelSelect").gameObject);
	}
	
	public void onPushMon_Library(){
		onPushArchive (1);
	}
	
	public void onPushItem_Library(){
		onPushArchive (2);
	}
	
	public void onPushMusic_Library(){
		onPushArchive (4);
	}
	
	/// <summary>
	/// Every library variant ends the same way, moving 20_PanelSelect off with onMoveItem_End;
	/// endArchive reverses that move.
	/// </summary>
	public void onPushArchive(int num){

		onMoveItem_End(transform.FindChild ("20_PanelSelect").gameObject);
	}

	public void endArchive(){
		CallHeader ();
		Vector3 t_pos = transform.FindChild ("20_PanelSelect").position;
		// Snapping the panel to endPosition.x first makes MoveTo_X(0) slide it in from that side
		// rather than from wherever it was left.
		transform.FindChild("20_PanelSelect").position = new Vector3 ( endPosition.x,t_pos.y,t_pos.z);
		transform.FindChild ("20_PanelSelect").GetComponent<common_MoveItem>().MoveTo_X(0);
		
		//バッジチェック
		transform.FindChild ("20_PanelSelect").GetComponent<band_Controller_TopList>().checkBadge ();
	}
	
	public void onPushTrophy(){
		onMoveItem_End(transform.FindChild ("20_PanelSelect").gameObject);
	}
	
	public void endTrophy(){
		CallHeader ();
		Vector3 t_pos = transform.FindChild ("20_PanelSelect").position;
		transform.FindChild("20_PanelSelect").position = new Vector3 ( endPosition.x,t_pos.y,t_pos.z);
		transform.FindChild ("20_PanelSelect").GetComponent<common_MoveItem>().MoveTo_X(0);
		
		//バッジチェック
		transform.FindChild ("20_PanelSelect").GetComponent<band_Controller_TopList>().checkBadge ();
	}
	
	public void setTutrial_Enchant(){
		// A missing key reads as 0, so a fresh install shows the power-up tutorial;
		// EndTutorialEnchant writes 1 so later calls skip it.
		int tenc = PlayerPrefs.GetInt ("T_ENCH",0);
		if (tenc == 0) {
			//パワーアップチュートリアル
			callTutorialModal_Enchant();

		}
	}

	public void callTutorialModal_Enchant()
	{
		call_tutorial_status = CALL_TUTORIAL_ENCHANT;
		GameObject go = InstantiateObjects ("Prefabs/TutrialItems/", "TutorialModal_Enchant",ObjectManager.Instance.MainAnchor);
		// The flag is stored only through this callback, so the tutorial comes back on later calls
		// until the modal invokes it.
		go.GetComponent<tutrial_ModalController> ().setActive(EndTutorialEnchant);
	}

	private void EndTutorialEnchant()
	{
		PlayerPrefs.SetInt ("T_ENCH",1);
	}

	public void setTutrial_Evolv(){
		// Same once-only gate as the power-up tutorial, using the T_EVLV key.
		int teve = PlayerPrefs.GetInt ("T_EVLV",0);
		if (teve == 0) {
			//進化チュートリアル
			callTutorialModal_Evolv();
		}
	}

	public void callTutorialModal_Evolv()
	{
		call_tutorial_status = CALL_TUTORIAL_EVOLV;
		GameObject go = InstantiateObjects ("Prefabs/TutrialItems/", "TutorialModal_Evolv",ObjectManager.Instance.MainAnchor);
		go.GetComponent<tutrial_ModalController> ().setActive(EndTutorialEvolution);
	}

	public void EndTutorialEvolution()
	{
		PlayerPrefs.SetInt ("T_EVLV",1);
	}


}
