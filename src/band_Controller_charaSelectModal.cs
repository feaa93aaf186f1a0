using UnityEngine;

/// <summary>
/// The member window of the band screens (MumonDetailModal): the chosen member with decide and
/// back buttons, which tell the caller "onRecvSelDecide" or "onRecvSelBack".
/// </summary>
public class band_Controller_charaSelectModal : common_Controller
{
	public UILabel nameLabel;
	public UILabel levelLabel;

	GameObject called_obj;

	/// <summary>
	/// in_status: what the member was chosen for (the band screens' power-up 2, evolution 3); the window looks the same.
	/// </summary>
	public void setActive(CharaInfo in_chara, int in_status, GameObject in_called)
	{
		called_obj = in_called;
		nameLabel.text = in_chara.name;
		levelLabel.text = in_chara.level.ToString();
		onModal_Appear();
	}

	public void onPushDecide()
	{
		onModal_Hide();
		called_obj.SendMessage("onRecvSelDecide", SendMessageOptions.DontRequireReceiver);
	}

	public void onPushBack()
	{
		onModal_Hide();
		called_obj.SendMessage("onRecvSelBack", SendMessageOptions.DontRequireReceiver);
	}
}
