/*
 * The shop's card box expansion: shows the card box limit now (card/getCardNum) and after the
 * expansion, and sends the expansion (scene_Controller_ShopUpdate) when the user has the medals.
 */
using System.Collections.Generic;
using UnityEngine;

public class BromideSpreadExpand : common_Controller
{
	const int EXPAND_NUM = 5;

	public scene_Controller_ShopUpdate shopUpdate;	//	ショップの更新
	public ShopButtonProcess shopBtnProc;	//	ショップのボタン処理
	private bool isExpanded;

	public void SetActive()
	{
		androidCallback = onModal_Hide;
		onModal_Appear(false);
		GetCardMax();
	}

	void GetCardMax()
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.crd_getCardNum;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		int cardMax = Utility.changeIntItem(i_json as Dictionary<string, object>, "card_max");
		shopBtnProc.SetActive(1, cardMax, cardMax + EXPAND_NUM, SelectProcess, onModal_Hide);
		if (isExpanded)
		{
			isExpanded = false;
			popOKWindow("ブロマイド所持上限が" + cardMax + "枚に増えました");
		}
	}

	private void SelectProcess(bool expandFlg)
	{
		if (expandFlg)
		{
			shopUpdate.Update_BromideSpread(gameObject);
			shopBtnProc.SetButtonActive(false);
		}
	}

	public void successedShopUpdate()
	{
		shopBtnProc.SetButtonActive(true);
		isExpanded = true;
		GetCardMax();
	}

	public void failedUpdateData(object json)
	{
		shopBtnProc.SetButtonActive(true);
		popErrorWindow("ブロマイド所持上限はこれ以上増やせません");
	}
}
