/*
 * Material picker for the power-up screen, built on common_Controller_ItemSelect. It filters by
 * the character's attribute and rebuilds its list when a tab is chosen. It hands the chosen items
 * back to 221_Panel_enchantDetail on OK or back.
 */
using UnityEngine;

public class band_Controller_enchantMatList : common_Controller_ItemSelect {
	
	public GameObject tab_buttons;
	
	private bool remake_flg;
	private float pos_y_bk;
	private int   attr_id;
	
	void Update () {
		checkEnd ();
		
		// The tab rebuild waits until the grid's y equals the value recorded on the previous
		// frame, so the list is not rebuilt while it is still moving.
		if(remake_flg)
		{
			if(pos_y_bk == t_grid.position.y)
			{
				makeSozaiObjects(attr_id);
				remake_flg = false;
			}
			
			pos_y_bk = t_grid.position.y;
		}
	}
	
	public void setActive(CharaInfo i_chara)
	{
		base.setActive();
		setCharaAttr(i_chara.zokusei_id);
		
		tab_buttons.GetComponent<common_Controller_ElementTab>().onPushAll();
	}
	
	/// <summary>
	/// 素材追加されたときとか
	/// </summary>
	/// <param name="i_chara"></param>
	/// <param name="i_items"></param>
	public void setActive(CharaInfo i_chara, ItemInfo[] i_items)
	{
		base.setActive(i_items);
		setCharaAttr(i_chara.zokusei_id);
		
		tab_buttons.GetComponent<common_Controller_ElementTab>().onPushAll();
	}
	
	/// <summary>
	/// OKボタンを押した場合
	/// </summary>
	public override void onPushDecide()
	{
		GameObject.Find("221_Panel_enchantDetail").GetComponent<band_Controller_enchantDetail>().setActive(items);
		
		onMoveItems_EndMove(GameObject.Find("221_Panel_enchantDetail"), gameObject);
	}
	
	private void onPushBackButton()
	{
		// Going back commits the current choice the same way OK does.
		onPushDecide();
	}
	
	public void onPushTabButton(int i_attr)
	{
		attr_id = i_attr;
		remake_flg = true;
	}
	
	public override int checkItemMake(int i, int i_syurui)
	{
		// Items that fail checkDisplayItem keep 0.
		int make_flg = 0;
		
		// an evolution-only score (category 3) is shown (2) but refused as power-up material
		if (UserData.itemList[i].checkDisplayItem()) make_flg = base.checkItemMake(i, i_syurui) * (UserData.itemList[i].syurui == 3 ? 2 : 1);
		
		return make_flg;
		
	}
}
