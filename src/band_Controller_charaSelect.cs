/*
 * Character selection screen shared by the enchant flow (status 2) and the evolve flow (status 3).
 * It builds character icons grouped by band, skipping unopened bands and bands of another
 * attribute, and saves the filter in PlayerPrefs. Tapping an icon opens a detail modal. The
 * decision then either proceeds at once or, for a band that is not open, first enrolls the band.
 * Proceeding creates the enchant or evolve detail panel at hidePosition, starts the move
 * transition and sets endFlg. syori_status, set in setActive, selects the tutorial setup, the next
 * panel and the back behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class band_Controller_charaSelect : common_Controller_charaSelect {
	private const int CHARA_ENCHANT = 2;
	private const int CHARA_EVOLV = 3;
	/// <summary>
	/// The enum values equal the status constants, so a cast enum can be passed as the status.
	/// </summary>
	public enum TYPE_SYURUI { ENCHANT = CHARA_ENCHANT, EVOLUTE = CHARA_EVOLV }

	int syori_status;
	CharaInfo setChara;
	int band_num;
	
	// バンド情報
	GameObject bandParent;
	void Start () {
	}
	
	// setactive
	public void setActive(int i_sts){
		// The status is stored first because setBackButton switches on it.
		syori_status = i_sts;
		setActive();
		setBackButton();
		callBackButton();
	}

	/// <summary>
	/// Calls the parent band_Controller's enchant or evolve tutorial setup; any other status does
	/// nothing.
	/// </summary>
	void setBackButton(){
		switch(syori_status){
		case CHARA_ENCHANT:
			transform.parent.GetComponent<band_Controller> ().setTutrial_Enchant ();
			break;
		case CHARA_EVOLV:
			transform.parent.GetComponent<band_Controller> ().setTutrial_Evolv ();
			break;
		}
		
	}
	
	public override CharaInfo[] getDispCharas( int i_sort_id ){
		return base.getDispCharas( i_sort_id );
	}

	/// <summary>
	/// バンド用モンスターアイコン並び作成
	/// </summary>
	/// <param name="i_sort_id">I_sort_id.</param>
	/// <param name="i_fillter">I_fillter.</param>
	protected override void makeCharaIcons( int i_sort_id, int i_fillter ){
		// 現状の一覧削除
		Messages.DebugLog("makeCharaIcons");
		DestroyAllChildren(t_table);
		DragPanelObj.GetComponent<UIPanel>().clipRange = org_clip;
		DragPanelObj.transform.localPosition = Vector3.zero;
		
		int bandIndex = 0;
		
		// Index 0 of bandList is never shown, and the loop index is used as the band id in object
		// names.
		for(int i = 1; i < BandData.bandList.Count; i += 1){
			Messages.DebugLog("=====================================================================================================");
			Messages.DebugLog("bandLoop : bandID : " + i);
			Messages.DebugLog("band_name : " + BandData.bandList[i].name);
			
			// バンド情報が存在しない場合、スキップ
			if( BandData.bandList[i].open_idx == 0 ){
				continue;
			}
			// バンド属性が検出した属性でなければスキップ
			if( i_fillter != 0 && BandData.bandList[i].zokusei_id != i_fillter ) {
				continue;
			}	
			
			bandParent = InstantiateObjects("Prefabs/2_BandItems/", "BandGroup", t_table.gameObject);
			// Each band gets its own group object, suffixed with its padded index; band 12 appends
			// "0012".
			bandParent.name = bandParent.name + i.ToString().PadLeft(4, '0');
			
			int maxNum = BandData.bandList[i].charaList.Count;
			Dictionary<int, CharaInfo> charaDictTemp = BandData.bandList[i].charaList;
						
			// The count is reset per band and raised before each call, so the icons are numbered 1
			// to maxNum. Null entries are still passed on to makeCharaIcon.
			bandIndex = 0;
			foreach (KeyValuePair<int, CharaInfo> kvp in BandData.bandList[i].charaList)
			{
				CharaInfo myCharaInfo = kvp.Value;
				
				if(myCharaInfo == null) {
					Messages.DebugLog("chara null!");
				}
				else {
					Messages.DebugLog ("band_id : " + myCharaInfo.band_id);
					Messages.DebugLog ("chara_id : " + myCharaInfo.id);
					Messages.DebugLog ("chara_name : " + myCharaInfo.name);
				}
				
				bandIndex ++;
				
				makeCharaIcon(bandIndex, maxNum, myCharaInfo);
			}
			Messages.DebugLog("=====================================================================================================");
			Messages.DebugLog(" ");
			
			StartCoroutine( "wait_reposition", bandParent );
		}
		
		Messages.DebugLog("ALL BAND DATA SET FINISH");
		
		// 並び優先フィルター登録
		PlayerPrefs.SetInt("CS_FILT", i_fillter);
		// The outer table is repositioned after all band groups are queued for their own
		// reposition.
		StartCoroutine( "wait_reposition", t_table.gameObject );
	}

	/// <summary>
	/// 単一バンド用モンスターアイコン作成
	/// </summary>
	/// <param name="i">I.</param>
	/// <param name="i_chara">I_chara.</param>
	public override void makeCharaIcon(int i, int max_num, CharaInfo i_chara ){
		Messages.DebugLog("makeCharaIcon");
		GameObject myIcon = InstantiateObjects("Prefabs/2_BandItems/", "Button_CharaIIcon_BandSel", bandParent);
		

		myIcon.GetComponent<common_MakeCharaIcon>().setActive(i, i_chara, charaAtlas, gameObject);
		
		// With numbering from 1, the flag is off for the last two icons of a band; with maxNum 5,
		// icons 4 and 5 get false and icons 1 to 3 get true.
		if(i == 0 || i >= max_num - 1){
			myIcon.GetComponent<debug_CheckVisibleSprite>().active_flg = false;
		}else{
			myIcon.GetComponent<debug_CheckVisibleSprite>().active_flg = true;
		}
		
	}

	public override void onPushCharaIcon(CharaInfo i_chara) {
		setChara = i_chara;
		// 拡大表示表示
		InstantiateObjects("Prefabs/2_BandItems/", "MumonDetailModal", transform.parent.gameObject);
		// The new modal is looked up by name under the parent; FindChild returns the first child
		// with that name.
		transform.parent.FindChild("MumonDetailModal").GetComponent<band_Controller_charaSelectModal> ().setActive (i_chara, syori_status, gameObject);
	}
	
	public void onRecvSelDecide(){
		// bandList is indexed by band id, so the open flag of the chosen character's band decides
		// whether enrollment comes first.
		if( BandData.bandList[setChara.band_id].open_flg ) {
			execPushChara(setChara);
		}else{
			enrollBand(setChara.band_id);
		}
	}

	public void onRecvSelBack(){
	}

	void enrollBand( int i_band_id ){
		// Nothing happens unless the tutorial has ended; otherwise the enroll object calls
		// endEnrollBand when done, which proceeds with setChara.
		if( gameConfig.endTutorialMode )
		{
			InstantiateObjects("Prefabs/D_ConnectObjects/","00_EnrollBand", gameObject);
			transform.FindChild("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive(i_band_id, endEnrollBand);
		}
	}

	void endEnrollBand( int i_band_id ){
		execPushChara(setChara);
	}

	public void execPushChara(CharaInfo i_chara){
		// Characters named "???" are ignored, and so is any status other than 2 or 3.
		if(i_chara.name != "???"){
			switch(syori_status){
			case CHARA_ENCHANT:
				makeEnchantItem(i_chara);
				onMoveItems_StartMove(GameObject.Find("221_Panel_enchantDetail"), gameObject);
				endFlg = true;
				break;
			case CHARA_EVOLV:
				makeEvolvItem(i_chara);
				onMoveItems_StartMove(GameObject.Find("231_Panel_evolvDetail"), gameObject);
				endFlg = true;
				break;
			}
		}
	}

	void makeEnchantItem(CharaInfo i_chara){

		InstantiateObjects("Prefabs/2_BandItems/", "221_Panel_enchantDetail", GameObject.Find("02_PanelMumon"));
		GameObject.Find("221_Panel_enchantDetail").GetComponent<band_Controller_enchantDetail>().setActive(i_chara);
		// The enchant panel is parented under 02_PanelMumon, found by name, while the evolve panel
		// goes under this object's parent; both start at hidePosition before the move.
		GameObject.Find("221_Panel_enchantDetail").transform.position = hidePosition;
	}

	void makeEvolvItem(CharaInfo i_chara){
		GameObject obj_evodetail = InstantiateObjects("Prefabs/2_BandItems/", "231_Panel_evolvDetail", transform.parent.gameObject);
		obj_evodetail.GetComponent<band_Controller_evolvDetail>().setActive( i_chara );
		obj_evodetail.transform.position = hidePosition;
	}

	/// <summary>
	/// For enchant, the select panel is rebuilt along with its badge and header; for evolve, the
	/// return is handed to BandRoot.BackBandTop. endFlg is set for every status.
	/// </summary>
	void onPushBackButton(){
		switch(syori_status){
		case CHARA_ENCHANT:
			InstantiateObjects("Prefabs/2_BandItems/", "20_PanelSelect", GameObject.Find("02_PanelMumon"));
			onMoveItems_EndMove(GameObject.Find("20_PanelSelect"), gameObject);
			GameObject.Find ("20_PanelSelect").GetComponent<band_Controller_TopList> ().checkBadge ();
			GameObject.Find("02_PanelMumon").GetComponent<band_Controller>().CallHeader();
			break;
		case CHARA_EVOLV:
			ObjectManager.Instance.BandRoot.BackBandTop( gameObject );
			break;
		default:
			break;

		}

		endFlg = true;
	}

	void EndMovieEvent() {
		switch(syori_status){
		case CHARA_ENCHANT:
			break;
		case CHARA_EVOLV:
			break;
		default:
			break;
			
		}	
	}
}
