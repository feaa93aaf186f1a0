/// <summary>
/// The music game's stage settings: its sub timelines.
/// </summary>
public class OtoStageConf
{
	public OtoTimelineConf[] TimeLineSub = new OtoTimelineConf[0];
}
