/// <summary>
/// Experience a level needs, from the experience masters.
/// </summary>
public static class ExpData
{
	// バンドがそのレベルになる経験値 (0 when the master has no such level)
	public static int GetBandExp(int in_level)
	{
		int exp;
		System.Collections.Generic.Dictionary<int, int> levels = Cache.mst.bandExpLevel;
		return levels != null && levels.TryGetValue(in_level, out exp) ? exp : 0;
	}
}
