/// <summary>
/// The settings of one timeline of the game: how fast its markers move.
/// </summary>
public class OtoTimelineConf
{
	public float MarkerSpeed = 1f;
}
