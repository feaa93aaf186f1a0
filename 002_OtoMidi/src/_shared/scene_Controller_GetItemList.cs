using System;
using System.Collections.Generic;

/// <summary>
/// Gets the user's items again (item/getItem).
/// </summary>
public class scene_Controller_GetItemList : common_Controller
{
	private Action endAction;

	public void getItemList(Action in_end)
	{
		endAction = in_end;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://api.example/1/item/getItem";
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		gameObject.AddComponent<scene_Controller_UserDat>().set_Item_Info(i_json as List<object>);
		endAction();
		Destroy(gameObject);
	}
}
