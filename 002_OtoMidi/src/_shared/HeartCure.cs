/*
 * The heart cure modal: with in_isCure the hearts are filled up for medals (user/cureStaminaAll);
 * without it the hearts are full already and the modal only closes.
 */
using System.Collections.Generic;

public class HeartCure : common_Controller
{
	const int CURE_MEDAL = 1;

	private bool isCure;

	public void SetActive(bool in_isCure)
	{
		isCure = in_isCure;
		androidCallback = onModal_Hide;
		onModal_Appear(false);
	}

	void OnPushCureButton()
	{
		if (!isCure) return;
		if (UserData.medal < CURE_MEDAL)
		{
			popErrorWindow("メロディシアンが足りません。");
			return;
		}
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.usr_cureSTM;
		con.key_value.Add("user_id", UserData.id.ToString());
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		Dictionary<string, object> user = i_json as Dictionary<string, object>;
		UserData.medal = Utility.changeIntItem(user, "medal", UserData.medal);
		UserData.SetStaminaData(user);
		ObjectManager.Instance.sceneCon.SetHeaderItems();
		popOKWindow("ハートが回復しました。", onModal_Hide);
	}

	void OnPushCloseButton()
	{
		onModal_Hide();
	}
}
