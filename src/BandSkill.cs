using System.Collections.Generic;

/// <summary>
/// One row of the band skill master (m_band_skill); the master keeps its rows by id, and no
/// caller reads a row's columns.
/// </summary>
public class BandSkill
{
	public BandSkill(Dictionary<string, object> in_data)
	{
	}
}
