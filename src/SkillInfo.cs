using System.Collections.Generic;

/// <summary>
/// A card's skill: name, description and its effects, keyed by their order in the skill. An empty
/// SkillInfo has empty texts and no effects.
/// </summary>
public class SkillInfo
{
	public enum SKILL_TYPE
	{
		ACTIVE,
		PASSIVE,
	}

	public string name = string.Empty;
	public string description = string.Empty;
	public Dictionary<int, SkillEffect> dicSkillEffect = new Dictionary<int, SkillEffect>();

	public SkillInfo()
	{
	}

	/// <summary>
	/// Reads "name", "description" and the "effect" list.
	/// </summary>
	public SkillInfo(Dictionary<string, object> in_data)
	{
		name = Utility.changeStringItem(in_data, "name");
		description = Utility.changeStringItem(in_data, "description");
		skillCategory = Utility.changeIntItem(in_data, "skill_category");
		List<object> effects;
		if (Utility.CheckAndGetListData(in_data, "effect", out effects))
		{
			for (int i = 0; i < effects.Count; i++)
			{
				dicSkillEffect.Add(i, new SkillEffect(effects[i] as Dictionary<string, object>));
			}
		}
	}

	/// <summary>
	/// What the skill does, for the card filter: 1 soul up, 2 score up, 3 boss, 4 other, 0 none.
	/// </summary>
	public int skillCategory;
}
