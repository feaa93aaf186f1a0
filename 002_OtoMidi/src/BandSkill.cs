using System.Collections.Generic;

/// <summary>
/// One row of the band skill master (m_band_skill).
/// </summary>
public class BandSkill
{
	public int band_skill_id;

	public BandSkill(Dictionary<string, object> in_data)
	{
		band_skill_id = Utility.changeIntItem(in_data, "band_skill_id");
	}
}
