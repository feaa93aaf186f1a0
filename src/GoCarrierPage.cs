/*
 * Modal linking to three carrier payment pages; each button hides the modal before opening its
 * page in the system browser, and the Android back key only closes it.
 */
using UnityEngine;

public class GoCarrierPage : common_Controller
{
	public void SetActive()
	{
		onModal_Appear(false);
		androidCallback = OnPushClose;
	}

	//docomo支払いページ
	void GoCarrierPageDocomo()
	{
		onModal_Hide();
		Application.OpenURL("https://onlineshop.smt.docomo.ne.jp/onlineshop/sp/itunes_code/index.html");
	}

	// au支払いページ
	void GoCarrierPageAu()
	{
		onModal_Hide();
		Application.OpenURL("https://auonlineshop.kddi.com/disp/CSfDispListPage_Digital.jsp?dispNo=001014");
	}

	// ソフトバンク支払いページ
	void GoCarrierPageSoftbank()
	{
		onModal_Hide();
		Application.OpenURL("https://www.softbank.jp/online-shop/options/itunes-code/");
	}

	//キャリア支払いページのクローズ.
	void OnPushClose()
	{
		onModal_Hide();
	}
}
