/*
 * Item-sell screen built on the shared item selection list. Decide opens the sell confirmation
 * modal with the selected items, and Back rebuilds the band top panel under 02_PanelMumon and
 * slides back to it. The list shows only items whose checkDisplayItem returns true.
 */
using UnityEngine;

public class band_Controller_ItemSell : common_Controller_ItemSelect {

	public override void onPushDecide()
	{
		// checking_num counts the selected items; with none, a message is shown and no modal is
		// created.
		if (checking_num == 0) {
			popBackWindow ("アイテムが選択されていません。");
			return;
		}
		InstantiateObjects ("Prefabs/2_BandItems/", "242_ItemSell_Modal", gameObject);
		transform.FindChild ("242_ItemSell_Modal").GetComponent<band_Controller_SellModal> ().setActive (items,gameObject);
	}

	public void onPushBackButton()
	{
		InstantiateObjects ("Prefabs/2_BandItems/", "20_PanelSelect", GameObject.Find ("02_PanelMumon"));
		onMoveItems_EndMove (GameObject.Find("20_PanelSelect"),gameObject);

		GameObject.Find ("20_PanelSelect").GetComponent<band_Controller_TopList>().checkBadge ();

		GameObject.Find ("02_PanelMumon").GetComponent<band_Controller>().CallHeader ();
		endFlg = true;
	}

	public override void setActive()
	{
		callBackButton ();
		base.setActive ();
	}

	public void onPushCancel()
	{
		onPushReset ();
	}

	/// <summary>
	/// リスト > アイテムの作成条件を追加する
	/// </summary>
	public override int checkItemMake(int i,int i_syurui)
	{
		int isMake = 0;
		if (UserData.itemList [i].checkDisplayItem ()) {
			isMake = 1;
		}
		return isMake;
	}
}
