using UnityEngine;

/// <summary>
/// The chara detail window (C3_CharctorDetail): the member's name, profile, level and parameters.
/// </summary>
public class chara_Controller : common_Controller
{
	/// <summary>
	/// What the window was opened for (NONE: only to look).
	/// </summary>
	public enum ITEM_TYPE_SYURUI
	{
		NONE = 0,
	}

	public UILabel nameLabel;
	public UILabel profileLabel;
	public UILabel levelLabel;
	public UILabel hpLabel;
	public UILabel atkLabel;
	public UILabel defLabel;

	public void setActive(int in_type, CharaInfo in_chara, GameObject in_called)
	{
		nameLabel.text = in_chara.name;
		profileLabel.text = in_chara.profile;
		levelLabel.text = in_chara.level.ToString();
		hpLabel.text = in_chara.hp.ToString();
		atkLabel.text = in_chara.atk.ToString();
		defLabel.text = in_chara.def.ToString();
		onModal_Appear();
	}

	public void onPushClose()
	{
		onModal_Hide();
	}
}
