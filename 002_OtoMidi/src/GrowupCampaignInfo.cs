using System.Collections.Generic;

/// <summary>
/// One row of the growth campaign master (m_growup_campaign).
/// </summary>
public class GrowupCampaignInfo
{
	public int seq_id;

	public GrowupCampaignInfo(Dictionary<string, object> in_data)
	{
		seq_id = Utility.changeIntItem(in_data, "seq_id");
	}
}
