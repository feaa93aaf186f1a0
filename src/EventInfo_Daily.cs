using System.Collections.Generic;

/// <summary>
/// The old weekday event of today ("daily" of event/getEventData): its hard and extra hard stage,
/// each with its boss; the music is the one the user picks.
/// </summary>
public class EventInfo_Daily
{
	public EventStageInfo stage;
	public EventStageInfo ex_stage;

	public EventInfo_Daily(Dictionary<string, object> in_data)
	{
		stage = new EventStageInfo(in_data["stage"] as Dictionary<string, object>);
		ex_stage = new EventStageInfo(in_data["ex_stage"] as Dictionary<string, object>);
	}
}
