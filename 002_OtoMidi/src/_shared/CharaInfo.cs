using System.Collections.Generic;

/// <summary>
/// A band member: id, image and the version of its image.
/// </summary>
public class CharaInfo
{
	public int id;
	public string img_name = string.Empty;
	public float version;

	public CharaInfo(Dictionary<string, object> in_chara)
	{
		id = Utility.changeIntItem(in_chara, "chara_id");
		img_name = Utility.changeStringItem(in_chara, "img_name");
		version = Utility.changeFloatItem(in_chara, "version");
	}

	public string getImage_name()
	{
		return img_name;
	}
}
