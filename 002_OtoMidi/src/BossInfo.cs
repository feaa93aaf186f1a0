using System.Collections.Generic;

/// <summary>
/// One boss of the enemy master (m_enemy).
/// </summary>
public class BossInfo
{
	public int id;

	public void setBossOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "enemy_id");
	}
}
