using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop purchases on the server ("00_UpShop"): the caller is told successedShopUpdate, or
/// failedUpdateData with the refusal.
/// </summary>
public class scene_Controller_ShopUpdate : common_Controller
{
	private GameObject called_obj;

	/// <summary>
	/// Buys more friend slots (user/expandFriendMax); the answer's friend_max is the new limit.
	/// </summary>
	public void Update_FriendSpread(GameObject in_obj)
	{
		called_obj = in_obj;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.frd_countUp;
		con.key_value.Add("user_id", UserData.id.ToString());
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		UserData.FriendMax = Utility.changeIntItem(i_json as Dictionary<string, object>, "friend_max", UserData.FriendMax);
		called_obj.SendMessage("successedShopUpdate");
	}

	public override void missedUpdate(object i_json)
	{
		called_obj.SendMessage("failedUpdateData", i_json);
	}
}
