using System.Collections.Generic;

/// <summary>
/// A band: its name, profile and artist, attribute, level, tension (hp) and soul, evolution step, its
/// members by chara id, and whether it is shown (disp_flg), the user's (open_flg) and released
/// (open_idx, 0 while locked).
/// </summary>
public class BandInfo
{
	public int id;
	public string name = string.Empty;
	public string profile = string.Empty;
	public string artist_name = string.Empty;
	public string artist_url = string.Empty;
	public int zokusei_id;
	public int level;
	public int maxLevel;
	public int exp;
	public int hp;
	public int soul;
	public int evolvStep;
	public int playStyle;
	public float version;
	public string logo_image_name = string.Empty;
	public bool disp_flg;
	public bool open_flg;
	public int open_idx;
	public Dictionary<int, CharaInfo> charaList = new Dictionary<int, CharaInfo>();

	/// <summary>
	/// The members' chara ids in the order of the band's "chara_list".
	/// </summary>
	public List<int> charaIdIndex = new List<int>();

	/// <summary>
	/// The tour spot the band is at now.
	/// </summary>
	public int nowHereSpotId;

	/// <summary>
	/// Its attribute has the best-condition bonus now (BandData.SetBestConditionData).
	/// </summary>
	public bool isBestCondition;

	/// <summary>
	/// The band reached its max level: the studio select asks once whether to evolve it.
	/// </summary>
	public bool isOpenEvolutionModal;

	/// <summary>
	/// Reads a band row of band/getUserBandList: band_id, band_name, profile, artist_name, artist_url,
	/// attr_id, band_level, max_level, band_exp, tension, soul, evol_step, play_style, version,
	/// logo_image_name, disp_flg, open_flg, open_idx and its members in "chara_list".
	/// </summary>
	public void setBandOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "band_id");
		name = Utility.changeStringItem(in_data, "band_name");
		profile = Utility.changeStringItem(in_data, "profile");
		artist_name = Utility.changeStringItem(in_data, "artist_name");
		artist_url = Utility.changeStringItem(in_data, "artist_url");
		zokusei_id = Utility.changeIntItem(in_data, "attr_id");
		level = Utility.changeIntItem(in_data, "band_level", 1);
		maxLevel = Utility.changeIntItem(in_data, "max_level", 1);
		exp = Utility.changeIntItem(in_data, "band_exp");
		hp = Utility.changeIntItem(in_data, "tension");
		soul = Utility.changeIntItem(in_data, "soul");
		evolvStep = Utility.changeIntItem(in_data, "evol_step", 1);
		playStyle = Utility.changeIntItem(in_data, "play_style", evolvStep);
		version = Utility.changeFloatItem(in_data, "version");
		logo_image_name = Utility.changeStringItem(in_data, "logo_image_name");
		disp_flg = Utility.changeIntItem(in_data, "disp_flg", 1) == 1;
		open_flg = Utility.changeIntItem(in_data, "open_flg") == 1;
		open_idx = Utility.changeIntItem(in_data, "open_idx");
		charaList = new Dictionary<int, CharaInfo>();
		charaIdIndex = new List<int>();
		List<object> charas;
		if (Utility.CheckAndGetListData(in_data, "chara_list", out charas))
		{
			foreach (object row in charas)
			{
				CharaInfo chara = new CharaInfo();
				chara.setCharaOne(row as Dictionary<string, object>);
				chara.band_id = id;
				charaList[chara.id] = chara;
				charaIdIndex.Add(chara.id);
			}
		}
	}

	/// <summary>
	/// The soul of the band made of the members of an evolution master (band/getBandEvolMst): the
	/// sum of each member's "chara_default_soul" in its "chara_list".
	/// </summary>
	public int GetBaseSoul(Dictionary<string, object> in_evolMst)
	{
		int total = 0;
		List<object> charas;
		if (Utility.CheckAndGetListData(in_evolMst, "chara_list", out charas))
		{
			foreach (object row in charas)
			{
				total += Utility.changeIntItem(row as Dictionary<string, object>, "chara_default_soul");
			}
		}
		return total;
	}

	/// <summary>
	/// The atlas of the band's member pictures, and the asset bundle that holds it.
	/// </summary>
	public string getAtlasName()
	{
		return "Band" + id.ToString().PadLeft(4, '0') + "Atlas";
	}

	public string getAssetName()
	{
		return getAtlasName().ToLower() + ".unity3d";
	}

	/// <summary>
	/// The logo sprite of the band list, and the one of the packed logo atlas (BandData.LogoAtlasName).
	/// </summary>
	public string getLogoImage()
	{
		return logo_image_name;
	}

	public string getLogoImageNew()
	{
		return "logo" + id.ToString().PadLeft(4, '0');
	}

	/// <summary>
	/// Sets the band's id, tension, level, max level, exp and soul.
	/// </summary>
	public void SetBandParamator(int in_id, int in_hp, int in_level, int in_maxLevel, int in_exp, int in_soul)
	{
		id = in_id;
		hp = in_hp;
		level = in_level;
		maxLevel = in_maxLevel;
		exp = in_exp;
		soul = in_soul;
	}
}
