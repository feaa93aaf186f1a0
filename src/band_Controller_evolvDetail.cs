/*
 * Evolution detail screen for one character. setActive hides the preview sprite off-screen,
 * snapshots the character's id and name, resolves the evolution item, shows the soundoll cost and
 * builds one material button, dimming the decide button when the check fails. RetCharaOne fills in
 * the preview when character data arrives. Deciding sends the evolution through 00_SendBandInfo;
 * setBatchCnt later subtracts the cost, opens 232_Panel_evolvResult with the before and after
 * characters and the material objects, and destroys this screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class band_Controller_evolvDetail : common_Controller {

	//結果コード
	private const int EVOLV_OK = 0;
	private const int EVOLV_NO_ITEM = -1;
	private const int EVOLV_NO_NEXT = -2;
	private const int EVOLV_NO_SOUNDOLL = -3;

	private List<GameObject> item_objs;

	//剣（素材アイテム）
	private ItemInfo item;
	
	public Transform t_item_parent;

	public quest_MakeCharaSprite evolv_chara;
	public GameObject evolv_chara_over;
	private Vector3 evolv_pos_org;
	
	/// 自身の情報
	private CharaInfo myChara;
	private CharaInfo chara_before;

	public UILabel evolv_chr_name;
	public UILabel soundoll;
	public UILabel evolv_item_cnt;

	public band_MakeCharaDetail charaDetail;

	public Transform charaSprite;
	public UISprite attr_icon;
	public UITable itemTable;

	private int need_soundoll;

	/// <summary>
	/// Set after the material list is rebuilt; Update then calls itemTable.Reposition once and
	/// clears the flag.
	/// </summary>
	private bool repos_flg = false;

	void Update () {
		checkEnd ();
		if(repos_flg){
			itemTable.Reposition();
			repos_flg = false;
		}
	}

	public void setActive(CharaInfo i_chara){

		callBackButton ();

		evolv_pos_org = evolv_chara.gameObject.transform.localPosition;
		// Kept far off-screen until RetCharaOne restores evolv_pos_org, so no stale sprite shows
		// while data loads.
		evolv_chara.transform.localPosition = new Vector3 (9999, 9999, 999);

		myChara = i_chara;
		// Only id and name are copied, giving the result screen a before snapshot that is not
		// affected when myChara is replaced in EvolvSuccessed.
		chara_before = CopyCharaInfo(myChara);
		
		
		ItemInfo i_itm = new ItemInfo ();
		i_itm = SetEvolvItem (i_itm);
		
		charaDetail.setCharaInfo (myChara);

		SetEvolvCharaInfo (myChara);
		SetEvolvData (myChara, i_itm);
		SetItemInfo (i_itm);
	
	}

	private ItemInfo SetEvolvItem(ItemInfo item)
	{
		// The name "???" stays when no entry in UserData.itemList matches the id; a match replaces
		// the whole item with the user's entry.
		item.name = "???";
		for(int i = 0; i < UserData.itemList.Length; i++)
		{
			if(item.id == UserData.itemList[i].id)
			{
				item = UserData.itemList[i];
			}
		}
		return item;
	}
	
	private void SetEvolvData(CharaInfo evolvChara, ItemInfo evolvItem)
	{
		string item_num = string.Empty;
		
		// need_soundoll is kept for CheckEvolvOK and setBatchCnt; the item count label is set to
		// an empty string.
		need_soundoll = evolvItem.need_soundoll;
		soundoll.text = need_soundoll.ToString ();
		evolv_item_cnt.text = item_num;
	}
	
	//コピー
	private CharaInfo CopyCharaInfo(CharaInfo i_chara)
	{
		CharaInfo back = new CharaInfo();
		back.id = i_chara.id;
		back.name = i_chara.name;
		return back;
	}

	private void SetEvolvCharaInfo(CharaInfo i_chara)
	{
		InstantiateObjects ("Prefabs/D_ConnectObjects/","00_DatMaster",gameObject);
	}

	public void RetCharaOne(CharaInfo i_chara){
		if (i_chara.name != "???") {
			evolv_chr_name.text = i_chara.name;
		}
		// With id 0 the sprite stays off-screen and evolv_chara_over is shown, with the current
		// character's attribute icon; the passed object's id is set to 1.
		if (i_chara.id == 0) {
			i_chara.id = 1;
			i_chara.zokusei_id = myChara.zokusei_id;
			attr_icon.spriteName = masterInfo.getElement_Image(myChara.zokusei_id);
			evolv_chara_over.SetActive(true);
		} else {
			attr_icon.spriteName = masterInfo.getElement_Image(i_chara.zokusei_id);
			evolv_chara.transform.localPosition = evolv_pos_org;
			evolv_chara.setActive (0, i_chara,0.8f);
		}
	}

	//＊＊＊＊＊＊
	//アイテム情報取得
	private void SetItemInfo(ItemInfo i_itm)
	{
		setActive_Common ();
		//現在のポイント取得
		item = i_itm;
		
		//表示パネル作成
		MakeSozaiObjects ();

		//進化チェック
		int result = CheckEvolvOK ();
		if (result != EVOLV_OK) {
			// The decide button is only dimmed to 30% alpha; OnPushDecide rechecks and shows the
			// matching error, so the button can still be pressed.
			transform.FindChild ("sinka_detail/sinkakekka/button_decide/Background").GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.3f);
		}
	}
	
	//キャラオブジェクト作成
	private void MakeSozaiObjects()
	{
		//既存オブジェクトの削除
		DestroyAllChildren (t_item_parent);
		//作成
		item_objs = new List<GameObject>();
		Messages.DebugLog ("MAKEOBJECT");
		//パスの取得
		GameObject obj_row = InstantiateObjects ( "Prefabs/2_BandItems/", "button_sozaiList_D",t_item_parent.gameObject);
		obj_row.transform.FindChild("ItemButton/Background").GetComponent<UISprite>().depth = 2;

		item_objs.Add (obj_row);
		obj_row.GetComponent<band_MakeListButton_Det> ().setActive (0, item, 2);
		//ここでもう1度リポジションかける
		repos_flg = true;
	}
	private void DestroyObjects(GameObject o_parent)
	{
		// Looks for children named button_sozaiList_D1 up to the child count; a missing name
		// throws on .gameObject, and the empty catch skips it.
		for (int i = 1; i <= o_parent.transform.childCount; i++) {
			try {
				Destroy(o_parent.transform.FindChild ("button_sozaiList_D" + i).gameObject);
			} catch {
			}
		}
	}

	///進化ボタンのクリック
	private void OnPushDecide()
	{
		int result = CheckEvolvOK ();
		switch (result) {
		case EVOLV_OK:
			//進化処理
			GameObject.Find ("00_SendBandInfo").GetComponent<band_SendBandInfomation>().sendCharaEvolv
				(myChara.id, gameObject.name);
			break;
		case EVOLV_NO_ITEM:
			popErrorWindow("進化に必要なアイテムが足りません");
			break;
		case EVOLV_NO_NEXT:
			popErrorWindow("これ以上進化させることができません");
			break;
		case EVOLV_NO_SOUNDOLL:
			popErrorWindow("サウンドルが足りません");
			break;
		default:
			break;
		}
	}
	
	//進化条件を満たしているかチェック
	private int CheckEvolvOK()
	{
		//サウンドル不足
		if (UserData.soundoll < need_soundoll)		{
			return EVOLV_NO_SOUNDOLL;
		}
		else{
			return EVOLV_OK;
		}
	}
	
	//進化完了時のコールバック
	public  void EvolvSuccessed(CharaInfo chara){
		myChara = chara;
		Messages.DebugLog ("mychara:"+myChara.id+", chara_before:"+chara_before.id);
		
	}
	//進化演出終了時のコールバック
	public void SetEvolvEnd()
	{
		callBatchCount();
	}

	// キャラのリストボタン確認
	public override void setBatchCnt(){
		base.setBatchCnt ();
		// Subtracts the cost locally and refreshes the header so it matches.
		UserData.soundoll -= need_soundoll;
		ObjectManager.Instance.sceneCon.SetHeaderItems ();

		hideBackButton ();

		//演出ウインドウ作成
		InstantiateObjects ("Prefabs/2_BandItems/", "232_Panel_evolvResult",transform.parent.gameObject);
		// The result panel reparents charaSprite and item_objs to itself in its setActive, so they
		// survive the Destroy of this screen that follows.
		GameObject.Find ("232_Panel_evolvResult").GetComponent<band_Controller_evolvResult> ().setActive (myChara, chara_before,charaSprite,item_objs.ToArray());
		//削除
		Destroy (gameObject);
	}

	//charaDetail押したら呼ばれる
	//バックボタン廃止のためチビキャラからキャラ詳細を呼び出す
	private void OnPushCharaDetail()
	{
		//キャラ詳細画面を出す
		InstantiateObjects ("Prefabs/C_CommonItems/","C3_CharctorDetail",GameObject.Find ("Anchor"));
		GameObject.Find ("C3_CharctorDetail").GetComponent <chara_Controller>().setActive((int)chara_Controller.ITEM_TYPE_SYURUI.NONE,myChara,gameObject);
	}

	public void onPushBackButton()
	{
		//バンド画面に移動
		GameObject a = InstantiateObjects ("Prefabs/2_BandItems/", "201_BandSelect", transform.parent.gameObject);
		// Rebuilds the character select list in evolution mode and slides back to it; endFlg marks
		// this screen as finished.
		a.GetComponent <band_Controller_charaSelect>().setActive((int)band_Controller_charaSelect.TYPE_SYURUI.EVOLUTE);
		
		GameObject evolItems = GameObject.Find ("201_BandSelect");
		//キャラ選択画面情報
		onMoveItems_EndMove (evolItems,gameObject);
		endFlg = true;
	}

	public void OnPushIconButton(ItemInfo i_item)
	{
		Messages.DebugLog ("onPushIconButton"+i_item.item_cnt);
		// Empty slots (id 0) open no detail modal.
		if (i_item.id != 0) {
			InstantiateObjects ("Prefabs/C_CommonItems/", "C7_Modal_ItemDetail", GameObject.Find ("Anchor"));
			GameObject.Find ("C7_Modal_ItemDetail").GetComponent<common_Controller_ItemModal> ().setActive (i_item, gameObject);
		}
	}
	
}
