using System.Collections.Generic;

/// <summary>
/// One panel of the band board master (m_panel).
/// </summary>
public class BandBoardPanelData
{
	public int panelId;

	public BandBoardPanelData(Dictionary<string, object> in_data)
	{
		panelId = Utility.changeIntItem(in_data, "panel_id");
	}
}
