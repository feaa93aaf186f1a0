using System;
using System.Collections.Generic;

/// <summary>
/// Gets the experience table of a card growth type (card/getCardExpList) and calls back with it.
/// </summary>
public class BromideGetCardExpList : common_Controller
{
	public void GetCardExpList(int in_growthType, Action<ExpBromideData> in_callback)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.crd_CardGetGrowth;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("card_growth_type", in_growthType);
		con.SuccessedCallBack = json => in_callback(new ExpBromideData(json as List<object>));
		getJson(con);
	}
}
