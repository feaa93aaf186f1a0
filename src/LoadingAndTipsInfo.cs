using System;
using System.Collections.Generic;

/// <summary>
/// One loading-screen tip of the m_loading_tips master: shown by display type, between its start and
/// end dates (an empty date leaves that side open).
/// </summary>
public class LoadingAndTipsInfo
{
	public enum DISP_TYPE
	{
		NORMAL = 1,
	}

	public int id;
	public int displayType;
	public string start_date;
	public string end_date;

	public void SetInfo(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "loading_tips_id");
		displayType = Utility.changeIntItem(in_data, "display_type");
		start_date = Utility.changeStringItem(in_data, "start_date");
		end_date = Utility.changeStringItem(in_data, "end_date");
	}

	/// <summary>
	/// True when in_time lies within the tip's display period.
	/// </summary>
	public bool LoadingTipsOnDisplay(DateTime in_time)
	{
		if (!string.IsNullOrEmpty(start_date) && in_time < Utility.changeDateTime(start_date))
		{
			return false;
		}
		if (!string.IsNullOrEmpty(end_date) && in_time > Utility.changeDateTime(end_date))
		{
			return false;
		}
		return true;
	}
}
