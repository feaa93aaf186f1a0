/// <summary>
/// A timeline of the music game's stage: the speed its markers (notes) move at.
/// </summary>
public class OtoTimelineConf
{
	public float MarkerSpeed = 1f;
}
