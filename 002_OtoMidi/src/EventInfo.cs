using System.Collections.Generic;

/// <summary>
/// An event of the event master (m_event).
/// </summary>
public class EventInfo
{
	public int event_id;

	/// <summary>
	/// Reads one row of the event master as shown in the archive.
	/// </summary>
	public void SetEventArchiveInfoOne(Dictionary<string, object> in_data)
	{
		event_id = Utility.changeIntItem(in_data, "event_id");
	}
}
