using System.Collections.Generic;

/// <summary>
/// The bosses of the enemy master, keyed by enemy id.
/// </summary>
public static class BossData
{
	public static Dictionary<int, BossInfo> bossList
	{
		get { return Cache.mst.enemy; }
	}
}
