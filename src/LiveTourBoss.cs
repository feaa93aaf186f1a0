using System.Collections.Generic;

/// <summary>
/// The boss of the live tour, kept in BandData, as LiveTour/getBandList sends it.
/// </summary>
public class LiveTourBoss
{
	public LiveTourBoss()
	{
	}

	public LiveTourBoss(Dictionary<string, object> in_data)
	{
	}
}
