using System;
using System.Collections.Generic;

/// <summary>
/// Before a tour: gets how many cards the user holds and may hold (card/getCardNum). Over the limit
/// the user is told to make room and the tour does not go on; otherwise the given action runs.
/// </summary>
public class GetCardHaving : common_Controller
{
	Action endAction;

	public void CheckCardHaving(Action in_end)
	{
		endAction = in_end;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.crd_getCardNum;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		Dictionary<string, object> json = i_json as Dictionary<string, object>;
		if (Utility.changeIntItem(json, "card_num") > Utility.changeIntItem(json, "card_max"))
		{
			popOKWindow("ブロマイドがいっぱいです。\n売却などで空きを作ってください。");
			return;
		}
		endAction();
		Destroy(gameObject);
	}
}
