/*
 * User event info that adds the panel sheet parsed from the "event_panel_sheet" entry.
 */
using System.Collections.Generic;

public class Event05_UserInfo : UserEventInfo
{
	public EventPanelData panelInfo
	{
		get;
		protected set;
	}

	public Event05_UserInfo()
	{
	}

	public Event05_UserInfo(Dictionary<string, object> in_data) : base(in_data)
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false)
	{
		// The base always receives false, whatever isUpdate is.
		base.SetInfo(in_data, false);
		if (in_data.ContainsKey("event_panel_sheet"))
		{
			Dictionary<string, object> dictionary = in_data["event_panel_sheet"] as Dictionary<string, object>;
			if (dictionary != null)
			{
				// Update mode refreshes the existing panelInfo in place; otherwise a new one is
				// built.
				if (isUpdate)
				{
					this.panelInfo.SetInfo(dictionary, true);
					return;
				}
				this.panelInfo = new EventPanelData(dictionary);
			}
		}
	}
}
