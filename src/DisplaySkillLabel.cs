/// <summary>
/// The name and effect of a card's skill: its leader skill or its normal skill.
/// </summary>
public class DisplaySkillLabel : common_Controller
{
	public UILabel skillName;
	public UILabel skillDetail;

	/// <summary>
	/// Shows in_card's leader skill (in_isLeader) or normal skill; in_isNameOnly leaves the effect
	/// out. An empty slot shows nothing.
	/// </summary>
	public void SetSkillLabel(CardInfo in_card, bool in_isLeader, bool in_isNameOnly)
	{
		SkillInfo skill = in_card == null ? new SkillInfo() : in_isLeader ? in_card.leaderSkill : in_card.normalSkill;
		skillName.text = skill.name;
		skillDetail.text = in_isNameOnly ? string.Empty : skill.description;
	}
}
