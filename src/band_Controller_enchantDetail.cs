/*
 * Sets up a character's power-up. It keeps maxnum material slots, shows their summed cost and
 * experience, and opens a sibling material-list panel whose choices come back through
 * setActive(ItemInfo[]). onPushDecide validates the slots with checkEnchantFlg and sends the
 * filled ids. setEnchantEnd then deducts the cost and opens the result panel, and resultAnime_End
 * clears the slots, after which the setBatchCnt override rebuilds the screen. The items-only
 * setActive reuses mychara, so a call with a character must come first.
 */
using UnityEngine;
using System.Collections.Generic;

  /// <summary>
  /// 強化セットする画面
  /// </summary>
public class band_Controller_enchantDetail : common_Controller {
	
	private BandInfo    myband;
	private CharaInfo	mychara;			// 編集対象キャラ情報保存エリア
	private CharaInfo 	mychara_bk;			// 保険用
	
	private	ItemInfo[]	items;				// 素材保持情報
	
	public	GameObject[]	item_objs;		// ボタン
	
	private int		need_soundll;
	/// <summary>
	/// Number of material slots; items, the slot buttons and the reset loops are all sized by it.
	/// </summary>
	public int		maxnum = 5;
	public Transform	t_parent;
	public Transform	item_parent; 
	public GameObject label_panel;
	
	public band_MakeCharaDetail CharaDetail;
	
	public UISprite	attr_icon;
	public UILabel	label_getExp;
	public UILabel  label_needSoundol;
	
	void Start () {
		
	}

	void Update () {
		checkEnd();
	}
	
	/// <summary>
	/// 表示処理
	/// </summary>
	/// <param name="i_chara">表示対象CHARA情報</param>
	public void setActive(CharaInfo i_chara)
	{
		mychara = i_chara;
		
		// 素材情報作成
		ItemInfo[] tmp_items = new ItemInfo[maxnum];
		// Slots start as fresh ItemInfo objects; the checks below treat an id of 0 as an empty
		// slot.
		for(int i = 0;i < maxnum;i++)
		{
			tmp_items[i] = new ItemInfo();
		}
		
		// 処理共通パートにまわす
		setActive(mychara, tmp_items);
		
		// 強化素材表示処理）
		makeEnchantList();
	}
	
	public void setActive(ItemInfo[] i_items)
	{
		setActive(mychara, i_items);
	}
	
	public void setActive(CharaInfo i_chara, ItemInfo[] i_items)
	{
		
		callBackButton();
		
		items 		= i_items;
		mychara 	= i_chara;
		
		// 強化前情報保存
		mychara_bk		= new CharaInfo();
		mychara_bk.id 	= mychara.id;
		
		// 素材プレファブ表示処理
		makeSozaiObjects();
		
		// 費用（沼魂）表示処理
		setItemInfo();
		
		// セットされているCHARAの名前・LV情報をUPDATE
		CharaDetail.setCharaInfo(mychara);
		
	}
	
	/// <summary>
	/// 強化素材表示処理
	/// </summary>
	void makeEnchantList()
	{
		// POP処理
		Transform old_list = transform.parent.FindChild("222_Panel_enchantList");
		// Any list panel left from an earlier call is removed first, and the new one waits at
		// hidePosition until onPushIkkatu slides it in.
		if(old_list != null)
		{
			Destroy(old_list.gameObject);
		}
		GameObject list_obj = InstantiateObjects("Prefabs/2_BandItems/","222_Panel_enchantList",transform.parent.gameObject);
		list_obj.transform.position = hidePosition;
		list_obj.GetComponent<band_Controller_enchantMatList>().setActive(mychara);
	}
	
	void makeSozaiObjects()
	{
		// The old buttons go first. item_objs then lists the new ones in slot order, which the
		// result panel relies on when it removes the button for each used slot.
		DestroyAllChildren(item_parent);
		
		List<GameObject> tmp_list = new List<GameObject>();
		
		for(int i = 0;i < maxnum;i++)
		{
			// OBJ作成
			InstantiateObjects("Prefabs/2_BandItems/","button_sozaiList_D",item_parent.gameObject);
			tmp_list.Add(item_parent.FindChild("button_sozaiList_D").gameObject);
			// OBJ情報セット
			item_parent.FindChild("button_sozaiList_D").GetComponent<band_MakeListButton_Det>().setActive(i, items[i], (int)CommonInfo.UNIT_ITEM_TYPE.BAND_ENCHAT);
		}
		
		item_objs = tmp_list.ToArray();
		tmp_list.Clear();
		
		// グリッドの再起動
		StartCoroutine("wait_reposition", item_parent.gameObject);
	}
	
	/// <summary>
	/// 素材情報から強化費用と取得経験値を算出して表示する
	/// </summary>
	void setItemInfo()
	{
		need_soundll = 0;
		int tmp_exp = 0;
		
		
		// Example: slot costs 100, 200 and three zeros give 300, the value checkEnchantFlg
		// compares with UserData.soundoll.
		for(int i = 0; i < items.Length; i++)
		{
			// 素材の強化費用加算
			need_soundll += items[i].need_soundoll;
			
			// 素材の取得経験値加算
			tmp_exp += items[i].get_EnchantExp(mychara.zokusei_id);
		}
		
		label_getExp.text = tmp_exp.ToString();
 		label_needSoundol.text = need_soundll.ToString();
		attr_icon.spriteName = masterInfo.getElement_Image(mychara.zokusei_id);
	}
	
	void destroyObjects(GameObject o_parent)
	{
		// Tries children numbered 0 to maxnum inclusive; a missing child makes the lookup throw,
		// which is caught and ignored.
		for(int i = 0;i <= maxnum;i++)
		{
			try
			{
				Destroy(o_parent.transform.FindChild("button_sozaiDetail"+i).gameObject);
			}
			catch
			{
			}
		}
	}
	
	/// <summary>
	/// 戻るボタンを押した場合
	/// </summary>
	public void onPushBackButton()
	{
		// Recreates the selection panel in enchant mode, slides back to it, removes the material
		// list and flags this panel to end.
		GameObject bandselect = InstantiateObjects("Prefabs/2_BandItems/","201_BandSelect",GameObject.Find ("02_PanelMumon"));
		GameObject.Find("201_BandSelect").GetComponent<band_Controller_charaSelect>().setActive((int)band_Controller_charaSelect.TYPE_SYURUI.ENCHANT);
		
		GameObject parentObj = GameObject.Find ("201_BandSelect");
		onMoveItems_EndMove (parentObj, gameObject);
		
		Destroy(transform.parent.FindChild("222_Panel_enchantList").gameObject);
		endFlg = true;
	}
	
	/// <summary>
	/// 一括選択ボタンを押した場合
	/// </summary>
	public void onPushIkkatu()
	{
		transform.parent.FindChild("222_Panel_enchantList").GetComponent<band_Controller_enchantMatList>().selIkkatsu();
		onMoveItems_StartMove(transform.parent.FindChild("222_Panel_enchantList").gameObject, gameObject);
	}
	
	/// <summary>
	/// 素材ボタンを押した場合→下段の一括選択ボタンと同じ処理をさせた方がいい？
	/// </summary>
	public void onPushIconButton(int i_num)
	{
		// The slot number is ignored; any slot opens the full material list.
		onPushIkkatu();
	}
	
	/// <summary>
	/// キャラクタアイコンを押した場合→キャラクタ詳細を表示
	/// </summary>
	void onPushCharaDetail()
	{
		InstantiateObjects("Prefabs/C_CommonItems/","C3_CharctorDetail",GameObject.Find ("Anchor"));
		GameObject.Find ("C3_CharctorDetail").GetComponent<chara_Controller>().
			setActive((int)chara_Controller.ITEM_TYPE_SYURUI.NONE, mychara, gameObject);
	}
	
	/// <summary>
	/// OKボタンを押した時の処理
	/// 強化できる時はサーバへ送信し、強化できない時は原因の警告表示
	/// </summary>
	void onPushDecide()
	{
		// 素材有無チェック
		// サウンドルの足りてるかチェック
		int check = checkEnchantFlg();
		
		if( check == CommonInfo.ENC_CAN)
		{
			// 強化する場合は、アイテムの削除の為に強化に使用する素材リストを送る
			 hideBackButton();
			
			 string items_str = string.Empty;

			 // 素材情報を文字列に成形	
			 for (int i = 0; i < items.Length; i++) 
				{
				// Example: slot ids 12, 0, 7, 0, 0 give "12,7"; empty slots are skipped and no
				// leading comma is written.
				if(items[i].id != 0)
				{
					if(items_str == string.Empty)
					{
						items_str = items[i].id.ToString();
					}
					else
					{
						items_str = items_str + "," + items[i].id;
					}
				}
			 }		
			 // The character id, the id list and this object's name go to the send object.
			 GameObject.Find("00_SendBandInfo").GetComponent<band_SendBandInfomation>().sendCharactorEnchant(mychara.id, items_str, gameObject.name);
		}
		else if(check == CommonInfo.ENC_NON)
		{
			// 強化素材が選択されていない場合
			popErrorWindow("強化素材が選択されていません");
		}
		else if(check == CommonInfo.ENC_NG)
		{
			// これ以上強化できない場合
			popErrorWindow("これ以上強化出来ません");
		}
		else if(check == CommonInfo.ENC_NOS)
		{
			// サウンドルが足りない場合
			popErrorWindow("サウンドルが足りません");
		}
	}
	
	/// <summary>
	/// 強化チェック処理
	/// </summary>
	/// <returns>int チェック結果</returns>
	int	checkEnchantFlg()
	{
		// 強化素材が選択されていない場合
		bool hasMaterial = false;
		
		// Returns ENC_NON when every slot id is 0, then ENC_NOS when UserData.soundoll is below
		// the total from setItemInfo, and otherwise ENC_CAN. setItemInfo must therefore have run
		// for the current slots.
		for (int i = 0; i < items.Length; i++) {
			if(items[i].id != 0)
			{
				// 1つでも素材が入っていればOK
				hasMaterial = true;
			}
		}
		
		if(!hasMaterial)
		{
			// 強化素材が選択されていない
			return CommonInfo.ENC_NON;
		}
		
		// サウンドルが足りない場合
		if(UserData.soundoll < need_soundll)
		{
			return CommonInfo.ENC_NOS;
		}
		
		return CommonInfo.ENC_CAN;
	}
	
    /// <summary>
	/// 強化処理通信成功時にAPIから経験値・新ステータスが送られてくるのでセット
	/// </summary>
	/// <param name="chara"></param>
    public void enchant_Sucsseced(CharaInfo chara)
    {
        // The server copy replaces mychara, so the result panel receives it as the state after
        // enhancement.
        mychara = chara;
    }
	/// <summary>
	/// 強化処理祖始まる時にサウンドル減らす
	/// </summary>
    public void setEnchantEnd()
	{
		// need_soundll is zeroed after the deduction, so a repeated call deducts nothing more.
		UserData.soundoll -= need_soundll;
		ObjectManager.Instance.sceneCon.SetHeaderItems();
		need_soundll = 0;
		
		// キャラクター詳細の一時的な非表示
		label_panel.GetComponent<common_AlphaTo>().AlphaTo(0, 0.3f);
		
		// 結果画面表示
		
		InstantiateObjects("Prefabs/2_BandItems/","223_Panel_enchantResult",transform.parent.gameObject);
		transform.parent.FindChild("223_Panel_enchantResult").position = basePosition;
		// The result panel gets the new and old character, the tween child of the character sprite
		// and the slot buttons, of which it destroys the filled ones.
		transform.parent.FindChild("223_Panel_enchantResult").GetComponent<band_Controller_enchantResult>().setActive(mychara, mychara_bk, CharaDetail.chara_sprite.FindChild("tween").gameObject, item_objs);
	}
	
	/// <summary>
	/// 結果画面表示終了処理
	/// </summary>
	public void resultAnime_End()
	{
		// キャラクター詳細の再表示
		label_panel.GetComponent<common_AlphaTo>().AlphaTo(1, 0.3f);
		
		// 素材を初期化する
		items = new ItemInfo[maxnum];
		// Clears all slots before the rebuild in setBatchCnt, so the used materials no longer
		// show.
		for(int i = 0;i < maxnum;i++)
		{
			items[i] = new ItemInfo();
		}
		
		// 連携API実行後、画面終了とさせる
		callBatchCount();
	}
	
	/// <summary>
	/// 連携API実行後、画面終了とさせる
	/// </summary>
	public override void setBatchCnt()
	{
		base.setBatchCnt();
		
		// Passing mychara rebuilds the screen with empty slots and a fresh material list.
		setActive(mychara);
	}
	// IDのキャラクターと素材をセットする
	public void send_Failed()
	{
		//activeが呼ばれなかった場合、うえがもろもろ途中の情報が見えてしまうのでリセットしておきます。
		// 素材を初期化する
		items = new ItemInfo[maxnum];
		// Same reset as after a result, but the screen is rebuilt here directly.
		for(int i = 0;i < maxnum;i++)
		{
			items[i] = new ItemInfo();
		}
		makeSozaiObjects();
		setItemInfo();
		
		CharaDetail.setCharaInfo(mychara);
		
		makeEnchantList();
	}
}
