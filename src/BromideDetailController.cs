using UnityEngine;

/// <summary>
/// The card detail window (C3_BromideDetail): the card's name, level, souls and skills; closing it
/// tells the caller "close_modal".
/// </summary>
public class BromideDetailController : common_Controller
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel soulLabel;
	public UILabel normalSkillLabel;
	public UILabel leaderSkillLabel;

	GameObject called_obj;

	public void setActive(CardInfo in_card, GameObject in_called)
	{
		called_obj = in_called;
		nameLabel.text = in_card.name;
		levelLabel.text = "Lv." + in_card.level;
		soulLabel.text = in_card.activesSul(in_card.attribute).ToString();
		normalSkillLabel.text = in_card.normalSkill.description;
		leaderSkillLabel.text = in_card.leaderSkill.description;
		onModal_Appear();
	}

	public void onPushClose()
	{
		onModal_Hide();
		called_obj.SendMessage("close_modal", SendMessageOptions.DontRequireReceiver);
	}
}
