using System.Collections.Generic;

/// <summary>
/// An episode (a story) an event area gives when all its stages are cleared.
/// </summary>
public class Episode
{
	public string title = string.Empty;

	public Episode(Dictionary<string, object> in_data)
	{
		title = Utility.changeStringItem(in_data, "title");
	}
}
