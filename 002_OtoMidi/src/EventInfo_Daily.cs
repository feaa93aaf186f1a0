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
		Dictionary<string, object> row;
		Utility.CheckAndGetDictinaryData(in_data, "stage", out row);
		stage = new EventStageInfo(row ?? new Dictionary<string, object>());
		Utility.CheckAndGetDictinaryData(in_data, "ex_stage", out row);
		ex_stage = new EventStageInfo(row ?? new Dictionary<string, object>());
	}
}
