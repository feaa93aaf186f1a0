/// <summary>
/// A span of the song's time, in samples, from and to included; Never covers no time.
/// </summary>
public struct OtoTimeSpan
{
	public int From;
	public int To;

	public OtoTimeSpan(int in_from, int in_to)
	{
		From = in_from;
		To = in_to;
	}

	public static OtoTimeSpan Never
	{
		get { return new OtoTimeSpan(int.MaxValue, int.MinValue); }
	}

	public bool HasDuration
	{
		get { return From <= To; }
	}

	public bool Covers(int in_time)
	{
		return From <= in_time && in_time <= To;
	}
}
