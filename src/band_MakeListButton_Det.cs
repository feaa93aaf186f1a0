/*
 * A material slot button of the band power-up (BAND_ENCHANT) and evolution detail screens:
 * setActive fills it from an item and the screen kind, and a push reaches that kind's detail
 * panel.
 */
using UnityEngine;

public class band_MakeListButton_Det : common_MakeItemIcon {
	public int target;
	
	public int mynum;
	
	public GameObject button;
	public UILabel lbl_syozi_su;

	void Start()
	{
		
	}
	
	void Update () {
		checkCallDetail();
	}
	
	public void setActive( int i_num, ItemInfo i_item, int i_target ){
		mynum = i_num;
		setActive( i_num, i_item);
		target = i_target;
		
		transform.name = "button_sozaiDetail" + mynum;

		// The power-up screen shows no owned count; other screens write it, as "3個所持" for item_cnt
		// 3.
		if (target == (int)COMMON_CONST.NUMBER_BUNDLE.BAND_ENCHANT) {
			transform.FindChild("lbl_syozisu").gameObject.SetActive(false);
		}else if( lbl_syozi_su != null ){
			transform.FindChild("lbl_syozisu").GetComponent<UILabel>().text = myItem.item_cnt + "個所持";
		}
		
		// With none owned, id 0 gets the sozai_select background and half-alpha icons; other items
		// only fade their background to 0.3.
		if( myItem.item_cnt == 0){
			
			if(myItem.id == 0){
				changeButtonImage (button, "sozai_select", "Background");
				
				// アイテムの画像を変えれないため、利用不可の物だけ個別アルファ値変更
				Color desiredAlpha = new Color(1f,1f,1f,0.5f);
				transform.FindChild("ItemButton/Background").GetComponent<UISprite>().color = desiredAlpha;
				transform.FindChild("elementIcon").GetComponent<UISprite>().color = desiredAlpha;
				transform.FindChild("rankIcon").GetComponent<UISprite>().color = desiredAlpha;
				
			}else{
				transform.FindChild("ItemButton/Background").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.3f);
			}
		}
		transform.FindChild("ItemButton/Background").GetComponent<UISprite>().MakePixelPerfect();
		
	}
	
	// ButtonClick ボタンが押された時
	void onPushButton() {
		if(!det_flg){
			// 強化ボタンだったら
			if( target == (int)COMMON_CONST.NUMBER_BUNDLE.BAND_ENCHANT ){
				// The power-up panel gets the slot number, the evolution panel the item itself;
				// each panel is looked up by name on every push.
				GameObject.Find("221_Panel_enchantDetail").GetComponent<band_Controller_enchantDetail>().onPushIconButton(mynum);
			}else{
				GameObject.Find("231_Panel_evolvDetail").GetComponent<band_Controller_evolvDetail>().OnPushIconButton(myItem);
			}
		}
	}
}
