using System.Collections.Generic;

/// <summary>
/// The old weekend event ("weekend" of event/getEventData): its stages, its text, its ranking and
/// last week's event (0: none).
/// </summary>
public class EventInfo_Weekend
{
	public int id;
	public string ev_description = string.Empty;
	public int last_id;
	public int ranking_type;
	public List<EventStageInfo> stage = new List<EventStageInfo>();

	public EventInfo_Weekend(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "event_id");
		ev_description = Utility.changeStringItem(in_data, "description");
		last_id = Utility.changeIntItem(in_data, "last_event_id");
		ranking_type = Utility.changeIntItem(in_data, "ranking_type");
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "stage_list", out list))
		{
			foreach (object row in list)
			{
				stage.Add(new EventStageInfo(row as Dictionary<string, object>));
			}
		}
	}
}
