using System.Collections.Generic;

/// <summary>
/// An event of EventManager/getEventList.
/// </summary>
public class EventList
{
	public int event_id;

	public EventList(Dictionary<string, object> in_data)
	{
		event_id = Utility.changeIntItem(in_data, "event_id");
		img_url = Utility.changeStringItem(in_data, "img_url");
	}

	/// <summary>
	/// The event's banner picture.
	/// </summary>
	public string img_url = string.Empty;
}
