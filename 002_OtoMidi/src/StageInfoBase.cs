/// <summary>
/// What every stage has: its kind (stage_type), the event kind it belongs to and the band that plays it.
/// </summary>
public class StageInfoBase
{
	public int stage_type;
	public int event_type;
	public int band_id;
}
