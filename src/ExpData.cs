/// <summary>
/// Experience needed per level, from the experience masters.
/// </summary>
public static class ExpData
{
	/// <summary>
	/// The band experience at which a band reaches in_level (0 past the table).
	/// </summary>
	public static int GetBandExp(int in_level)
	{
		int exp;
		return Cache.mst.bandExpLevel != null && Cache.mst.bandExpLevel.TryGetValue(in_level, out exp) ? exp : 0;
	}
}
