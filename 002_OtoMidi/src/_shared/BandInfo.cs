using System.Collections.Generic;

/// <summary>
/// A band: its level, attribute, evolution and the user's open state (band/getUserBandList rows).
/// </summary>
public class BandInfo
{
	public int id;
	public string name = string.Empty;
	public string profile = string.Empty;
	public int level;
	public int maxLevel;
	public int exp;
	public int zokusei_id;
	public int hp;
	public int soul;
	public int open_idx;
	public bool open_flg;
	public bool disp_flg;
	public int evolvStep;
	public int playStyle;
	public float version;
	public int nowHereSpotId;
	public bool isBestCondition;

	// レベルが最大になった時に進化を勧める
	public bool isOpenEvolutionModal;

	public List<CharaInfo> charaList = new List<CharaInfo>();

	public void setBandOne(Dictionary<string, object> in_band)
	{
		id = Utility.changeIntItem(in_band, "band_id");
		name = Utility.changeStringItem(in_band, "band_name");
		profile = Utility.changeStringItem(in_band, "profile");
		level = Utility.changeIntItem(in_band, "band_level", 1);
		maxLevel = Utility.changeIntItem(in_band, "band_max_level", level);
		exp = Utility.changeIntItem(in_band, "band_exp");
		zokusei_id = Utility.changeIntItem(in_band, "attr_id");
		hp = Utility.changeIntItem(in_band, "tension");
		soul = Utility.changeIntItem(in_band, "soul");
		open_idx = Utility.changeIntItem(in_band, "open_idx");
		open_flg = Utility.changeBoolItem(in_band, "open_flg");
		disp_flg = Utility.changeBoolItem(in_band, "disp_flg", true);
		evolvStep = Utility.changeIntItem(in_band, "evol_step");
		playStyle = Utility.changeIntItem(in_band, "play_style", evolvStep);
		version = Utility.changeFloatItem(in_band, "version");
	}

	// 進化後のソウル
	public int GetBaseSoul(Dictionary<string, object> in_evolv)
	{
		return Utility.changeIntItem(in_evolv, "band_default_soul");
	}

	public string getLogoImage()
	{
		return "blogo_" + id.ToString().PadLeft(3, '0');
	}

	// 進化段階ごとのロゴ
	public string getLogoImageNew()
	{
		return getLogoImage() + "_" + evolvStep;
	}

	// メンバーのアセットバンドル
	public string getAssetName()
	{
		return "bandchara_" + id.ToString().PadLeft(3, '0') + ".unity3d";
	}
}
