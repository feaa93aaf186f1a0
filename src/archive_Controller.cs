/*
 * Archive (collection) screen controller. setActive picks a tab by syori_status: 1 for characters,
 * 2 for items, 4 for music. It sets the header, opens that tab and builds the back button. For
 * characters the archive list is requested once; setJsonData parses the reply by the same status,
 * caches it and builds the tab. before_obj holds the built tab so a later tab switch can destroy
 * it. The back button slides the screen away and sends "endArchive" to the caller object.
 */
using UnityEngine;
using System.Collections.Generic;

public class archive_Controller:RootController {
	private GameObject before_obj;
	public GameObject root_obj;

	public GameObject tab_chara;
	public GameObject tab_item;
	public GameObject tab_music;
	public GameObject call_obj;
	/// <summary>
	/// Chooses both the tab and how setJsonData parses a reply, so it must still match the tab
	/// whose request is pending.
	/// </summary>
	private int syori_status;

	private ShopMusicInfo[] archive_musicList;
	private Dictionary<int,CharaInfo> archive_charaList;
	private Dictionary<int,ItemInfo> archive_itemList;
	/// <summary>
	/// Set once a list has been parsed, so reopening that tab rebuilds from cache without another
	/// request.
	/// </summary>
	private bool flg_getCharaList = false;
	private bool flg_getItemList = false;
	private bool flg_getMusicList = false;
	void Awake() {
	}

	// Update is called once per frame
	void Update () {
		checkEnd();
		tsusinCheck();
	}

	/// <summary>
	/// i_obj is kept as call_obj and later receives "endArchive". Values of i other than 1, 2 and 4
	/// set no header and open no tab.
	/// </summary>
	public void setActive(int i,GameObject i_obj) {
		syori_status = i;
		setActive_Common();
		call_obj = i_obj;
		Messages.DebugLog(i_obj.name);
		switch (syori_status) {
		case 1:
			header_title = "ミューモン図鑑";
			onPushTabMumon();
			break;
		case 2:
			header_title = "アイテム図鑑";
			onPushTabItem();
			break;
		case 4:
			header_title = "楽曲図鑑";
			onPushTabMusic();
			break;
		}
		callBackButton ();
	}

	void onPushTabMumon() {
		syori_status = 1;
		// Clears the previous tab's content and blanks all three tab images, then highlights this
		// tab.
		delete_before ();
		changeButtonImage (tab_chara, "tab_facebook");
		if (flg_getCharaList) {
			makeMumonItems();
		} else {
			// Sends the user id with the request; the reply comes back through setJsonData with
			// syori_status still 1.
			ConnectContainer up = new ConnectContainer ();
			up.url = "http://server.example/1/archive/getCharaArchive";
			up.key_value.Add ("user_id",UserData.id.ToString());
			getJson (up);
		}
	}

	void makeMumonItems() {
		InstantiateObjects ("Prefabs/D_ConnectObjects/","00_DatMaster",root_obj);
		// Finds the freshly created loader by name under root_obj and hands it this gameObject.
		// setAllCharaList takes the full character array and builds the tab.
		root_obj.transform.FindChild("00_DatMaster").GetComponent<scene_Controller_MasterDat>().get_chara_list(this.gameObject);
	}
	public void setAllCharaList( CharaInfo[] i_allchara) {
		InstantiateObjects ("Prefabs/C_CommonItems/archive/","tab_items_chara",root_obj);
		root_obj.transform.FindChild ("tab_items_chara").GetComponent<archive_Controller_Mumon>().setActive(i_allchara,archive_charaList);
		// Stored so delete_before can destroy this tab's content on the next switch.
		before_obj = root_obj.transform.FindChild ("tab_items_chara").gameObject;
	}
	void onPushTabItem() {
	}
	void makeItemList() {
		InstantiateObjects ("Prefabs/C_CommonItems/archive/","tab_items_enchant",root_obj);
		root_obj.transform.FindChild ("tab_items_enchant").GetComponent<archive_Controller_Enchant>().setActive(archive_itemList);
		before_obj = root_obj.transform.FindChild ("tab_items_enchant").gameObject;
	}
	void onPushTabMusic() {
	}
	void makeMusicItems() {
		InstantiateObjects ("Prefabs/C_CommonItems/archive/","tab_items_music",root_obj);
		before_obj = root_obj.transform.FindChild ("tab_items_music").gameObject;
	}

	/// <summary>
	/// Each case reads the "archive" list, and for characters and items also the "max_cnt" total.
	/// For example, a status 1 reply with max_cnt 120 sets max_chara_num to 120 and then builds the
	/// character tab.
	/// </summary>
	public override void setJsonData(object i_json) {
		switch (syori_status) {
		case 1:
			masterInfo.max_chara_num = Utility.changeIntItem((i_json as Dictionary<string,object>)["max_cnt"]);
			setCharaList((i_json as Dictionary<string,object>)["archive"] as List<object>);
			flg_getCharaList = true;
			makeMumonItems();
			break;
		case 2:
			masterInfo.max_item_num = Utility.changeIntItem((i_json as Dictionary<string,object>)["max_cnt"]);
			setItemList((i_json as Dictionary<string,object>)["archive"] as List<object>);
			flg_getItemList = true;
			makeItemList();
			break;
		case 4:
			setMusicList((i_json as Dictionary<string,object>)["archive"] as List<object>);
			flg_getMusicList = true;
			makeMusicItems();
			break;
		}
	}
	/// <summary>
	/// Adds every character of each band whose open_idx is nonzero first. Archive entries are added
	/// only when their id is missing, so band data wins on duplicates. Example: band character 5
	/// plus archived 5 and 9 keeps the band's 5 and adds 9 with open_flg true.
	/// </summary>
	private void setCharaList(List<object> i_archive) {
		archive_charaList = new Dictionary<int, CharaInfo>();
		foreach (KeyValuePair<int, BandInfo> kvp in BandData.bandList) {
			BandInfo i_band = kvp.Value;
			Messages.DebugLog(i_band.name);
			if (i_band.open_idx != 0) {
				foreach(KeyValuePair<int,CharaInfo> ckvp in i_band.charaList) {
					archive_charaList.Add(ckvp.Value.id,ckvp.Value);
				}
			}
		}
		foreach (Dictionary<string,object> item in i_archive) {
			CharaInfo i_chara = new CharaInfo();
			i_chara.setCharaOne(item);
			i_chara.open_flg = true;
			if (!(archive_charaList.ContainsKey(i_chara.id))) {
				archive_charaList.Add(i_chara.id,i_chara);
			}

		}
	}
	
	/// <summary>
	/// Builds the map from UserData.itemList keyed by item id; the reply list passed in is not
	/// read.
	/// </summary>
	private void setItemList(List<object> i_archive) {
		archive_itemList = new Dictionary<int,ItemInfo>();
		foreach (ItemInfo i_item in UserData.itemList) {
			archive_itemList.Add (i_item.id,i_item);
		}
	}
	
	private ItemInfo setArchiveItemOne(Dictionary<string,object> i_item) {
		ItemInfo i_info = new ItemInfo ();
		Dictionary<string,object> m_item = i_item ["master"] as Dictionary<string,object>;
		i_info.open_flg = true;
		i_info.id = Utility.changeIntItem(m_item["item_id"]);
		i_info.name = Utility.changeStringItem(m_item["item_name"]);
		i_info.text = Utility.changeStringItem(m_item["description"]);
		i_info.syurui = Utility.changeIntItem(m_item["item_category_id"]);
		i_info.rare_id = Utility.changeIntItem(m_item["rarity_id"]);
		i_info.zokusei_id = Utility.changeIntItem(m_item["attr_id"]);
		return i_info;
	}

	/// <summary>
	/// Converts each archive entry in reply order into a ShopMusicInfo and stores the result as an
	/// array.
	/// </summary>
	private void setMusicList(List<object> i_archive) {
		List<ShopMusicInfo> i_music = new List<ShopMusicInfo>();
		foreach(Dictionary<string,object> item in i_archive) {
			i_music.Add(setArchiveMusicOne(item));
		}
		archive_musicList = i_music.ToArray();
		i_music.Clear();
	}

	/// <summary>
	/// Every field comes from the entry's "master" sub-dictionary.
	/// </summary>
	private ShopMusicInfo setArchiveMusicOne(Dictionary<string,object> i_music) {
		ShopMusicInfo i_info = new ShopMusicInfo ();
		Dictionary<string,object> m_music = i_music ["master"] as Dictionary<string,object>;
		i_info.id = Utility.changeIntItem(m_music["music_id"]);
		i_info.band_id = Utility.changeIntItem(m_music["band_id"]);
		i_info.title = Utility.changeStringItem(m_music["music_name"]);
		i_info.jacket_name = Utility.changeStringItem(m_music["record_jacket"]);
		i_info.description = Utility.changeStringItem(m_music["description"]);
		
		return i_info;
	}

	private void delete_before() {

		if (before_obj != null) {
						Destroy (before_obj);
				}
		changeButtonImage(tab_chara,"tab_blank");
		changeButtonImage(tab_item,"tab_blank");
		changeButtonImage(tab_music,"tab_blank");
	}

	private void objectActive(GameObject obj) {
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,obj.transform.localPosition.y,50);
	}

	private void objectNotActive(GameObject obj) {
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,obj.transform.localPosition.y,500);
	}

	/// <summary>
	/// Slides back to the x position held in prevPosition. DontRequireReceiver keeps a caller
	/// without an endArchive method from raising an error.
	/// </summary>
	public void onPushBackButton() {
		gameObject.GetComponent<common_MoveItem>().MoveTo_X(prevPosition.x);
		call_obj.SendMessage("endArchive",SendMessageOptions.DontRequireReceiver);
		endFlg = true;
	}

	/// <summary>
	/// Spawns the detail view under the "Anchor" object, then finds it by its global object name to
	/// set it up.
	/// </summary>
	public void onPushDetail(CharaInfo i_chara) {
		InstantiateObjects("Prefabs/C_CommonItems/","C3_CharctorDetail",GameObject.Find("Anchor"));
		GameObject.Find("C3_CharctorDetail").GetComponent<chara_Controller>().setActive((int)chara_Controller.ITEM_TYPE_SYURUI.NONE,i_chara,this.gameObject);
	}
	
	public void onPushDetail(ItemInfo i_item) {
		InstantiateObjects("Prefabs/C_CommonItems/","C7_Modal_ItemDetail",GameObject.Find("Anchor"));
		GameObject.Find("C7_Modal_ItemDetail").GetComponent<common_Controller_ItemModal>().setActive(i_item,this.gameObject);
	}
	
	/// <summary>
	/// A retry only resets the retry info here; no request is resent.
	/// </summary>
	public override void end_Retry() {
		resetRetryInfo();
	}
}
