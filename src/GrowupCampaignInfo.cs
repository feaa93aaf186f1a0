using System.Collections.Generic;

/// <summary>
/// One row of the growth campaign master (m_growup_campaign).
/// </summary>
public class GrowupCampaignInfo
{
	public GrowupCampaignInfo(Dictionary<string, object> in_data)
	{
	}
}
