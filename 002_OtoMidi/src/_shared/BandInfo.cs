using System.Collections.Generic;

/// <summary>
/// A band: its master row (name, attribute, profile, artist, logo) and the user's state of it
/// (open, level, experience, soul, hp), with its members in charaList (in order in charaIdIndex).
/// </summary>
public class BandInfo
{
	public int id;
	public string name = string.Empty;
	public int zokusei_id;
	public string profile = string.Empty;
	public string artist_name = string.Empty;
	public string artist_url = string.Empty;
	public string logo_image_name = string.Empty;

	/// <summary>
	/// Shown in band lists at all, released to the user (0 not yet), and open to the user.
	/// </summary>
	public bool disp_flg;
	public int open_idx;
	public bool open_flg;

	public int level;
	public int maxLevel;
	public int exp;
	public int soul;
	public int hp;

	/// <summary>
	/// Its attribute has the best-condition bonus now.
	/// </summary>
	public bool isBestCondition;

	/// <summary>
	/// The live tour spot the band plays at now.
	/// </summary>
	public int nowHereSpotId;

	public Dictionary<int, CharaInfo> charaList = new Dictionary<int, CharaInfo>();
	public List<int> charaIdIndex = new List<int>();

	public void setBandOne(Dictionary<string, object> in_band)
	{
		id = Utility.changeIntItem(in_band, "band_id");
		name = Utility.changeStringItem(in_band, "band_name");
		zokusei_id = Utility.changeIntItem(in_band, "zokusei_id");
		profile = Utility.changeStringItem(in_band, "profile");
		artist_name = Utility.changeStringItem(in_band, "artist_name");
		artist_url = Utility.changeStringItem(in_band, "artist_url");
		logo_image_name = Utility.changeStringItem(in_band, "logo_image_name");
		disp_flg = Utility.changeIntItem(in_band, "disp_flg", 1) == 1;
		open_idx = Utility.changeIntItem(in_band, "open_idx");
		open_flg = Utility.changeIntItem(in_band, "open_flg") == 1;
		level = Utility.changeIntItem(in_band, "band_level", 1);
		maxLevel = Utility.changeIntItem(in_band, "band_max_level");
		exp = Utility.changeIntItem(in_band, "band_exp");
		soul = Utility.changeIntItem(in_band, "soul");
		hp = Utility.changeIntItem(in_band, "hp");

		charaList = new Dictionary<int, CharaInfo>();
		charaIdIndex = new List<int>();
		List<object> charas;
		if (Utility.CheckAndGetListData(in_band, "chara_list", out charas))
		{
			foreach (object chara in charas)
			{
				CharaInfo one = new CharaInfo(chara as Dictionary<string, object>);
				charaList[one.id] = one;
				charaIdIndex.Add(one.id);
			}
		}
	}

	/// <summary>
	/// The logo's sprite name.
	/// </summary>
	public string getLogoImage()
	{
		return logo_image_name;
	}
}
