using System;
using System.Collections.Generic;

/// <summary>
/// Gets the user's items again (item/getItem, 00_getItemLiust) and calls back.
/// </summary>
public class scene_Controller_GetItemList : common_Controller
{
	public void getItemList(Action in_callback)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.itm_getItemList;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = json =>
		{
			gameObject.AddComponent<scene_Controller_UserDat>().set_Item_Info(json as List<object>);
			in_callback();
			Destroy(gameObject);
		};
		getJson(con);
	}
}
