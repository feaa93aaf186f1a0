using System.Collections.Generic;

/// <summary>
/// A band member (chara): ids, name and profile, attribute, level and parameters, and whether the
/// user has it. A new CharaInfo with name "???" stands for a member not known yet.
/// </summary>
public class CharaInfo
{
	public int id;
	public int band_id;
	public string name = "???";
	public string profile = string.Empty;
	public int zokusei_id;
	public int rare_id;
	public int level;
	public int hp;
	public int atk;
	public int def;
	public float version;
	public bool open_flg;

	/// <summary>
	/// Reads a chara row: chara_id, band_id, chara_name, profile, attr_id, rarity_id, chara_level,
	/// hp, atk, def, version and open_flg (1 when the user has it).
	/// </summary>
	public void setCharaOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "chara_id");
		band_id = Utility.changeIntItem(in_data, "band_id");
		name = Utility.changeStringItem(in_data, "chara_name", name);
		profile = Utility.changeStringItem(in_data, "profile");
		zokusei_id = Utility.changeIntItem(in_data, "attr_id");
		rare_id = Utility.changeIntItem(in_data, "rarity_id");
		level = Utility.changeIntItem(in_data, "chara_level");
		hp = Utility.changeIntItem(in_data, "hp");
		atk = Utility.changeIntItem(in_data, "atk");
		def = Utility.changeIntItem(in_data, "def");
		version = Utility.changeFloatItem(in_data, "version");
		open_flg = Utility.changeIntItem(in_data, "open_flg") == 1;
	}

	/// <summary>
	/// The file name of the chara's picture (Images/Chara/&lt;name&gt;.png).
	/// </summary>
	public string getImage_name()
	{
		return "chara_" + id.ToString().PadLeft(4, '0');
	}

	/// <summary>
	/// The picture's file name, of the small picture (in_small, "_s") or the full one.
	/// </summary>
	public string getImage_name(bool in_small)
	{
		return getImage_name() + (in_small ? "_s" : string.Empty);
	}
}
