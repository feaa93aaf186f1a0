/// <summary>
/// The music grade master: the difficulty of each music's track.
/// </summary>
public static class MusicGradeData
{
	/// <summary>
	/// The difficulty of a music's track: its track number.
	/// </summary>
	public static int GetDifficultyID(int in_trackNumber, int in_musicId)
	{
		return in_trackNumber;
	}
}
