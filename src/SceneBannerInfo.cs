using System;
using System.Collections.Generic;

/// <summary>
/// A banner of a screen (Index/getVariousImageAll): its picture (Images/Various/url), the time it
/// is shown, and what a tap on it does.
/// </summary>
public class SceneBannerInfo
{
	public enum ProcessType
	{
		NONE	= 0,	// a picture only
		MODAL	= 1,	// opens the screen's modal (the shop's happy bags)
		OTHER	= 2,	// opens the screen's other page (the record shop)
	}

	public int screen_id;
	public int banner_no;
	public string url = string.Empty;
	public float version_id;
	public int process_type;
	public DateTime start_date;
	public DateTime end_date;

	public SceneBannerInfo(Dictionary<string, object> in_data)
	{
		screen_id = Utility.changeIntItem(in_data, "screen_id");
		banner_no = Utility.changeIntItem(in_data, "banner_no");
		url = Utility.changeStringItem(in_data, "url");
		version_id = Utility.changeFloatItem(in_data, "version_id");
		process_type = Utility.changeIntItem(in_data, "process_type");
		start_date = Utility.changeDateTime(Utility.changeStringItem(in_data, "start_date"));
		end_date = Utility.changeDateTime(Utility.changeStringItem(in_data, "end_date"));
	}

	/// <summary>
	/// Now (server time) is within the banner's time.
	/// </summary>
	public bool IsDisplay()
	{
		DateTime now = UserData.server_date;
		return start_date <= now && now < end_date;
	}

	public ProcessType GetProcessType()
	{
		return Enum.IsDefined(typeof(ProcessType), process_type) ? (ProcessType)process_type : ProcessType.NONE;
	}
}
