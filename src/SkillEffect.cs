using System.Collections.Generic;

/// <summary>
/// One effect of a skill: its kind (skill_type, e.g. 15 raises the stage's soul, 19 and 74 the soul
/// rate) and its strength as a rate (act_power_rational, 0.1 = +10%).
/// </summary>
public class SkillEffect
{
	public int skillType;
	public float actPowerRational;

	public SkillEffect(Dictionary<string, object> in_data)
	{
		skillType = Utility.changeIntItem(in_data, "skill_type");
		actPowerRational = Utility.changeFloatItem(in_data, "act_power_rational");
	}
}
