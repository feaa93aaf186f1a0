using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heart window: with hearts short it offers to fill them (user/cureStaminaAll, paid in
/// medals), with hearts full it only says so.
/// </summary>
public class HeartCure : common_Controller
{
	public GameObject objectCure;
	public GameObject objectFull;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(bool in_isCure)
	{
		objectCure.SetActive(in_isCure);
		objectFull.SetActive(!in_isCure);
		onModal_Appear();
	}

	void OnPushCure()
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.usr_cureSTM;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = SetCureEnd;
		con.MissedCallBack = MissedCure;
		updData(con);
	}

	void SetCureEnd(object i_json)
	{
		Dictionary<string, object> user;
		if (Utility.CheckAndGetDictinaryData(i_json as Dictionary<string, object>, "user", out user))
		{
			UserData.set_User_Info(user);
			ObjectManager.Instance.sceneCon.SetHeaderItems();
		}
		onModal_Hide();
	}

	void MissedCure(object i_json)
	{
		popErrorWindow(Utility.changeStringItem(i_json as Dictionary<string, object>, "message"), onModal_Hide);
	}

	void OnPushClose()
	{
		onModal_Hide();
	}
}
