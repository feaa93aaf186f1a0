using System;
using System.Collections.Generic;

/// <summary>
/// A gacha of an event: the event item it is drawn with and how many a draw takes, and when it is
/// open.
/// </summary>
public class EventGachaData
{
	public int event_gacha_id;
	public int gacha_item_id;
	public int gacha_price;
	public string start_date = string.Empty;
	public string end_date = string.Empty;

	public EventGachaData(Dictionary<string, object> in_data)
	{
		event_gacha_id = Utility.changeIntItem(in_data, "event_gacha_id");
		gacha_item_id = Utility.changeIntItem(in_data, "gacha_item_id");
		gacha_price = Utility.changeIntItem(in_data, "gacha_price");
		start_date = Utility.changeStringItem(in_data, "start_date");
		end_date = Utility.changeStringItem(in_data, "end_date");
	}

	/// <summary>
	/// Open now (server time).
	/// </summary>
	public bool IsOpenGacha()
	{
		DateTime now = DateTime.Now.Add(UserData.seaver_date_diff);
		DateTime start, end;
		return DateTime.TryParse(start_date, out start) && DateTime.TryParse(end_date, out end) && start <= now && now < end;
	}
}
