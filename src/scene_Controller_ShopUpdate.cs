/*
 * The shop's expansions, paid in medals, on "00_UpShop": the heart limit for 48 hours
 * (user/expandStaminaMax), the friend limit (user/expandFriendMax) and the card box
 * (player/expandCardBoxMax). The user values of the answer go to UserData and the header; the
 * caller is told "successedShopUpdate", or "failedUpdateData" with the error answer, or
 * "failedUpdateData" alone when no answer came.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_Controller_ShopUpdate : common_Controller
{
	private GameObject called_obj;

	void Update()
	{
		tsusinCheck();
	}

	public void Update_StaminaExpand(GameObject i_obj)
	{
		SendUpdate(i_obj, serverConfig.frd_expandUp);
	}

	public void Update_FriendSpread(GameObject i_obj)
	{
		SendUpdate(i_obj, serverConfig.frd_countUp);
	}

	public void Update_BromideSpread(GameObject i_obj)
	{
		SendUpdate(i_obj, serverConfig.usr_expandCardMax);
	}

	void SendUpdate(GameObject i_obj, string in_path)
	{
		called_obj = i_obj;
		ConnectContainer cc = new ConnectContainer();
		cc.url = serverConfig.home_dir + in_path;
		cc.key_value.Add("user_id", UserData.id.ToString());
		updData(cc);
	}

	public override void successUpdate(object i_json)
	{
		Dictionary<string, object> user = i_json as Dictionary<string, object>;
		UserData.medal = Utility.changeIntItem(user, "medal", UserData.medal);
		UserData.FriendMax = Utility.changeIntItem(user, "friend_max", UserData.FriendMax);
		UserData.stamina_Expand_date = Utility.changeStringItem(user, "stamina_expand_date", UserData.stamina_Expand_date);
		UserData.SetStaminaData(user);
		ObjectManager.Instance.sceneCon.SetHeaderItems();
		called_obj.SendMessage("successedShopUpdate");
	}

	public override void missedUpdate(object i_json)
	{
		called_obj.SendMessage("failedUpdateData", i_json);
	}

	public override void recvConnectUpdateError()
	{
		called_obj.SendMessage("failedUpdateData");
	}
}
