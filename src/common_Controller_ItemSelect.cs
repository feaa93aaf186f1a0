/*
 * Keeps up to maxnum selected material slots, each pairing an ItemInfo with the copy number within
 * its owned stack, and builds one list button per owned copy under t_grid. setActive saves the
 * scroll panel's starting clip and position, then builds the list. Button taps come back through
 * onPushSozaiItem or onPushSozaiItem_Kaijo, which edit the slots and then call disp_UseMoney to
 * refresh the count, money, experience and stock labels. In bulk mode a tap fills the first empty
 * slot. In one-at-a-time mode selOneItem picks the slot first, and the tap replaces it and calls
 * onPushDecide.
 */
using System.Collections.Generic;
using UnityEngine;

public class common_Controller_ItemSelect : common_Controller
{
    public int maxnum = 5;
    public int max_itemnum = 40;
    public ItemInfo[] items;											// 選択状態を管理
    /// <summary>
    /// Per slot, which copy was picked (1-based, counted within the owned stack); 0 means empty,
    /// and it stays paired by index with items.
    /// </summary>
    private int[] item_seq;												// 所持素材の選択順を管理
    public int use_sell;												// どちらか（使用か売却か）	※コンバインベース用
    public int check_type = CNST_BUY;									// いっかつ、１つづつを判別

    public const int CNST_USE = 0;										// CNST_【use_sell】
    public const int CNST_BUY = 1;

    private const int CNST_SEL_IKKATU = 1;								// CNST_SEL_【check_type】
    private const int CNST_SEL_ONE = 2;

    /// <summary>
    /// Slot index that the next tap replaces in one-at-a-time mode, set by selOneItem.
    /// </summary>
    private int sel_item_num;											// 選択している該当の要素番号
    /// <summary>
    /// Counts the material kinds shown, not individual copies; recounted on every list rebuild.
    /// </summary>
    private int max_item_having;										// それらに該当する素材の所持数
	
    public Transform t_grid;											// 素材一覧表示スクロールのTransform
	
    public int checking_num;											// 画面表示：選択数
    public UILabel lbl_checknum;
    public UILabel lbl_money;											// 画面表示：選択した素材の費用（使用/売却）
    public UILabel lbl_getExp;											// 画面表示：獲得経験値 
    public UILabel lbl_having;											// 画面表示：所持数
    public UILabel lbl_having_max;                                      // 画面表示：最大所持素材数

    private Vector4 clipRect_org;										// 再使用-最初のスクロールChipRectの値
    private Vector3 clippos_org;										// 再使用-最初のスクロールClipPositionの値
    private List<common_MakeListButton_List> ItemList;					// 画面に出してるボタンリストオブジェクト

    
    
    /// <summary>
    /// Stays 99 until setCharaAttr is called, and is what get_EnchantExp receives when experience
    /// is totalled.
    /// </summary>
    private int chara_attr = 99;										// 該当のキャラクター属性
	/// <summary>
	/// 親から属性値を得る
	/// </summary>
    public void setCharaAttr( int i_attr ){
		chara_attr = i_attr;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkEnd();
	}
	
	public virtual void setActive()
	{
        // Starts in bulk mode and clears every slot (id 0, copy 0) before the list is built, so no
        // button starts checked.
        check_type = CNST_SEL_IKKATU;
        items = new ItemInfo[maxnum];
        item_seq = new int[maxnum];
        for( int i=0; i<items.Length; i++ ) {
        	items[i] = new ItemInfo();
        	item_seq[i]=0;
        }

		// Saved once here so that every rebuild in makeSozaiObjects can return the panel to its
		// starting scroll.
		clipRect_org = t_grid.parent.GetComponent<UIPanel>().clipRange;
		clippos_org = t_grid.parent.localPosition;
        makeSozaiObjects(0);
        disp_UseMoney();
    }

    public virtual void setActive(ItemInfo[] i_items)
    {
        check_type = CNST_SEL_IKKATU;
        // Uses the caller's array as the selection, so matching buttons start checked; item_seq
        // and the saved clip values must already exist from an earlier parameterless setActive,
        // and totals are not recomputed here.
        items = i_items;
        makeSozaiObjects(0);
    }

    //######################
    //一括選択で使用
    //######################
    //素材リストボタンボタンにこのメソッドが割り当ててある
    public void selIkkatsu()
    {
        callBackButton();
        
        check_type = CNST_SEL_IKKATU;
        foreach( common_MakeListButton_List item in ItemList )
            item.setCheckStyle( check_type );
    }

    //##################
    //一つずつの選択に使用
    //##################
    public void selOneItem( int i_item_num )
    {
        callBackButton();
        check_type = CNST_SEL_ONE;
        // From now on a material tap replaces this slot instead of filling the first free one.
        sel_item_num = i_item_num;
        foreach( common_MakeListButton_List item in ItemList )
            item.setCheckStyle( check_type );
    }

    //素材一覧の表示
    public void makeSozaiObjects( int i_syurui )
    {
        // Restore the original offset and clip before rebuilding so the new list starts at the
        // top.
        t_grid.parent.localPosition = clippos_org;
		t_grid.parent.GetComponent<UIPanel>().clipRange = clipRect_org;
        destroyItems();
        int index = 0;
        max_item_having = 0;
        ItemList = new List<common_MakeListButton_List>();
        for( int i=0; i<UserData.itemList.Length; i++ )
        {
            // Non-zero means show; the value 1 also turns on mode_chara for each button, so a
            // derived filter can return another non-zero value to show an item without it.
            int check = checkItemMake( i, i_syurui );
            if( check != 0 && UserData.itemList[i].item_cnt > 0 )
            {
                max_item_having++;
                int n = 0;
                // One button per owned copy: a stack of 3 gives buttons with n = 1, 2, 3, and the
                // n = 2 button starts checked when some slot holds this id with item_seq 2.
                for( int j=0; j < UserData.itemList[i].item_cnt; j++ )
                {
                    bool select_value = false;
                    n++;
                    for( int k=0; k<maxnum; k++ )
                    {
                        if( items[k].id == UserData.itemList[i].id
                            && item_seq[k] == n )
                        {
                            select_value = true;
                        }
                    }
                    
                    
                    bool mode_chara = false;
                    if( check == 1 ) mode_chara = true;
                    InstantiateObjects( "Prefabs/2_BandItems/","button_sozaiList",t_grid.gameObject );
                    common_MakeListButton_List script = t_grid.FindChild("button_sozaiList").GetComponent<common_MakeListButton_List>();
                    // index+1 numbers buttons across the whole list from 1, while n restarts at 1
                    // for each material.
                    script.setActive( select_value, index+1, n, check_type, UserData.itemList[i], mode_chara, base.gameObject );
                    ItemList.Add( script );
                    
                    index++;
                }
            }   
        }
        StartCoroutine("wait_reposition",t_grid.gameObject);
    }
    
    //表示対象の素材かを判定（派生クラスで変更可）
    public virtual int checkItemMake( int i, int i_syurui ){
		// Filter 0 shows every material; any other value shows only materials whose zokusei_id
		// equals it.
		if ( i_syurui == 0 || UserData.itemList[i].zokusei_id == i_syurui ){
			return 1;
		}
		else{
			return 0;
		}
    }

    //素材表示するために生成して持っているObjectを破壊
    private void destroyItems()
    {
        // ItemList is null before the first build, so nothing is destroyed then.
        if( ItemList != null )
            foreach( common_MakeListButton_List item in ItemList )
                Destroy( item.gameObject );
    }

    //リセットボタン
    public void onPushReset()
    {
        // Empties every slot and unchecks every button, so the refreshed totals drop to zero.
        for( int i=0; i<maxnum; i++ ) {
            items[i] = new ItemInfo();
            item_seq[i]=0;
        }
        foreach( common_MakeListButton_List item in ItemList )
            item.setCheckUnActive();

        disp_UseMoney();
    }

    //素材をタップしたときの反応
    //向こうの画面から返却値をもらっている
    public void onPushSozaiItem( int i_select_num, int i_seq, ItemInfo i_info, string i_name )
    {
        if( check_type == CNST_SEL_IKKATU )
        {
            setSozaiAddIKKATSU( i_select_num, i_seq, i_info, i_name );
        }else
        {
            // Frees the slot chosen by selOneItem before the tapped copy is written into it;
            // that slot's stored copy number goes in as the copy-number argument.
            setSozaiKaijo( items[sel_item_num].id, item_seq[sel_item_num], i_name );
            setSozaiAddOne( i_select_num, i_seq, i_info, i_name );
            // Empty here; a derived class can override it to act on the one-at-a-time choice
            // straight away.
            onPushDecide();
        }
        disp_UseMoney();
    }

    //親クラスにて定義
    public virtual void onPushDecide(){
    }

    //使用費用を再計算し格納
    private void disp_UseMoney()
    {
        int cnt = 0, total_yen = 0, total_exp = 0;
        foreach( ItemInfo info in items ) {
            // Empty slots have id 0 and are skipped; for example, filled slots needing 100 and 250
            // give a count of 2 and 350 in use mode.
            if( info != null && info.id != 0 ) {
                cnt++;
                // use_sell picks the per-item cost for CNST_USE and the sale value for any other
                // value.
                if( use_sell == CNST_USE )
                    total_yen += info.need_soundoll;
                else
                    total_yen += info.sell_soundoll;
                total_exp += info.get_EnchantExp( chara_attr );
            }

        }

        checking_num = cnt;
        if( lbl_checknum != null )
            lbl_checknum.text = cnt.ToString();
        if( lbl_money != null )
            lbl_money.text = total_yen.ToString();
            if( lbl_getExp != null )
        lbl_getExp.text = total_exp.ToString();
        setHavingNum();
    }

    //画面左の所持素材数を後から算出して格納
    private void setHavingNum()
    {
        int haveNum = UserData.getItem_Count();
        if( lbl_having_max != null )
        {
            string haveMaterial =  haveNum.ToString();
            // At or above UserData.itemMaxCnt the count is wrapped in NGUI colour tags, so 40 with
            // a cap of 40 shows highlighted as 40/40.
            if( haveNum >= UserData.itemMaxCnt ){
                haveMaterial = "[FF0000]" + haveNum + "[FFFFFF]";
            }
            
            lbl_having_max.text = haveMaterial + "/" + UserData.itemMaxCnt.ToString();
        }
    }
    
    //素材をタップしたときの動き
    //一括使用の選択時
    private void setSozaiAddIKKATSU( int i_select_num, int i_seq, ItemInfo i_info, string i_name )
    {
        // 99 means the tap carries no slot to clear; otherwise that slot is emptied first, so the
        // first-free search below may refill it.
        if( i_select_num != 99 )
        {
            items[i_select_num] =new ItemInfo();
            item_seq[i_select_num]=i_seq;
        }
        
        // Fills the first empty slot; when all maxnum slots are taken the tap changes nothing and
        // no button is checked.
        for( int i=0; i<maxnum; i++ ) {
            if( items[i].id == 0 ) {
                items[i] = i_info;
                item_seq[i] = i_seq;
                // The tapped button is found by its name under t_grid and told which slot it now
                // holds.
                t_grid.FindChild( i_name ).GetComponent<common_MakeListButton_List>().setCheckActive( i );
                break;
            }
        }
    }
    
    
    //素材をタップしたときの動き
    //１つずつ使用するの選択時
    private void setSozaiAddOne( int i_select_num, int i_seq, ItemInfo i_info, string i_name )
    {
        foreach( common_MakeListButton_List item in ItemList )
        {
            // Unchecks whichever button carries the replaced slot's number; no button is checked
            // here.
            if( sel_item_num == item.select_number )
            {
                item.setCheckUnActive();
            }
        }
       items[sel_item_num] = i_info;
       item_seq[sel_item_num] = i_seq;
    }
    
    //素材をタップしたときの動き
    //選択を解除したとき
    public void onPushSozaiItem_Kaijo( int i_id, int i_seq, string i_name )
    {
        setSozaiKaijo( i_id, i_seq, i_name );
        disp_UseMoney();
    }
    
    //↑のメソッドと共通　選択解除動作
    private void setSozaiKaijo( int i_id, int i_seq, string i_name )
    {
        // The button is unchecked by name first, whether or not a slot matches below.
        t_grid.FindChild( i_name ).GetComponent<common_MakeListButton_List>().setCheckUnActive();
        int id=0;
        // Keeps the last slot matching both id and copy; if none matches, id stays 0 and slot 0 is
        // the one cleared.
        for( int i=0; i<maxnum; i++ ) {
            if( items[i].id == i_id && item_seq[i] == i_seq) {
            	id = i;
            }
        }
       items[id] = new ItemInfo();
       item_seq[id] = 0;
    }
}
