using System.Collections.Generic;

/// <summary>
/// A card the user owns: its ids, band, attribute, soul of each colour and its skills (the normal
/// skill works in any slot, the leader skill in the leader slot). An empty CardInfo stands for an
/// empty deck slot.
/// </summary>
public class CardInfo
{
	public int seq_id;
	public int card_id;
	public int band_id;
	public int attribute;
	public int red_soul;
	public int blue_soul;
	public int green_soul;
	public int yellow_soul;
	public int purple_soul;
	public bool isLeader;
	public SkillInfo normalSkill = new SkillInfo();
	public SkillInfo leaderSkill = new SkillInfo();

	public CardInfo()
	{
	}

	/// <summary>
	/// A card set in deck slot in_index (0 is the leader's slot).
	/// </summary>
	public CardInfo(int in_index, Dictionary<string, object> in_data)
	{
		isLeader = in_index == DeckInfo.LEADER_CARD_KEY_INDEX;
		seq_id = Utility.changeIntItem(in_data, "seq_id");
		card_id = Utility.changeIntItem(in_data, "card_id");
		band_id = Utility.changeIntItem(in_data, "band_id");
		attribute = Utility.changeIntItem(in_data, "attribute");
		red_soul = Utility.changeIntItem(in_data, "red_soul");
		blue_soul = Utility.changeIntItem(in_data, "blue_soul");
		green_soul = Utility.changeIntItem(in_data, "green_soul");
		yellow_soul = Utility.changeIntItem(in_data, "yellow_soul");
		purple_soul = Utility.changeIntItem(in_data, "purple_soul");
		Dictionary<string, object> skill;
		if (Utility.CheckAndGetDictinaryData(in_data, "normal_skill", out skill))
		{
			normalSkill = new SkillInfo(skill);
		}
		if (Utility.CheckAndGetDictinaryData(in_data, "leader_skill", out skill))
		{
			leaderSkill = new SkillInfo(skill);
		}
	}

	/// <summary>
	/// The card's soul of an attribute (1 red, 2 blue, 3 green, 4 yellow, 5 purple); 0 for any other.
	/// </summary>
	public int activesSul(int in_attribute)
	{
		switch (in_attribute)
		{
			case 1: return red_soul;
			case 2: return blue_soul;
			case 3: return green_soul;
			case 4: return yellow_soul;
			case 5: return purple_soul;
			default: return 0;
		}
	}

	public string name = string.Empty;
	public int rare;
	public int level;
	public int exp;
	public int growth_type;
	public int tension;

	// The card list's filter marks: isFilter is set while a filter leaves the card out; the others
	// hold what the soul colour, skill kind ("all", "passive", "active") and skill effect checks found.
	public bool isFilter;
	public bool isFilterElementSoulType;
	public string isFilterElementSkillType = "all";
	public bool isFilterElementSkillCategory;

	/// <summary>
	/// A card of a card list or the card master, or a support's or a ranking player's leader card
	/// (not set in a deck).
	/// </summary>
	public CardInfo(Dictionary<string, object> in_data) : this(-1, in_data)
	{
		SetCardStatus(in_data);
	}

	/// <summary>
	/// Reads what card lists show: card_name, rare, card_level, card_exp, card_growth_type and tension.
	/// </summary>
	public void SetCardStatus(Dictionary<string, object> in_data)
	{
		name = Utility.changeStringItem(in_data, "card_name");
		rare = Utility.changeIntItem(in_data, "rare");
		level = Utility.changeIntItem(in_data, "card_level", 1);
		exp = Utility.changeIntItem(in_data, "card_exp");
		growth_type = Utility.changeIntItem(in_data, "card_growth_type");
		tension = Utility.changeIntItem(in_data, "tension");
	}

	/// <summary>
	/// False for an empty slot.
	/// </summary>
	public bool isSet
	{
		get { return card_id != 0; }
	}

	/// <summary>
	/// Version of the card's pictures, for the download cache.
	/// </summary>
	public float version;

	/// <summary>
	/// The file name of the card's large picture (Images/Card/&lt;name&gt;.png).
	/// </summary>
	public string getImageL_name()
	{
		return "card_" + card_id.ToString().PadLeft(6, '0') + "_l";
	}

	/// <summary>
	/// Reads a card that the server sent inside another answer (a visit row's or a room owner's
	/// leader card): its id, attribute, name and level.
	/// </summary>
	public void SetCardInfo(int in_index, AppData in_data)
	{
		Dictionary<string, object> data = UtilAppData.ReadAppData(in_data) as Dictionary<string, object>;
		isLeader = in_index == DeckInfo.LEADER_CARD_KEY_INDEX;
		card_id = Utility.changeIntItem(data, "card_id");
		attribute = Utility.changeIntItem(data, "attribute");
		SetCardStatus(data);
	}
}
