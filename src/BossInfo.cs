using System.Collections.Generic;

/// <summary>
/// One boss of the enemy master (m_enemy): its name, attribute and the version of its pictures.
/// </summary>
public class BossInfo
{
	public int id;

	public void setBossOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "enemy_id");
		name = Utility.changeStringItem(in_data, "enemy_name");
		zokusei_id = Utility.changeIntItem(in_data, "zokusei_id");
		version_id = Utility.changeFloatItem(in_data, "version_id");
		hp = Utility.changeIntItem(in_data, "hp");
	}

	public string name = string.Empty;
	public int zokusei_id;
	public float version_id;

	/// <summary>
	/// The boss's picture file, without its extension.
	/// </summary>
	public string getImageName()
	{
		return "boss_" + id.ToString().PadLeft(3, '0');
	}

	/// <summary>
	/// The folder of the boss's banner pictures.
	/// </summary>
	public string getBannerImageFolder()
	{
		return "Images/Boss/Banner/";
	}

	public int hp;

	/// <summary>
	/// The folder of the boss's pictures.
	/// </summary>
	public string getImageFolder()
	{
		return "Images/Boss/";
	}
}
