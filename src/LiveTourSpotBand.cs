using System.Collections.Generic;

/// <summary>
/// The stages a band plays at a live tour spot, as LiveTour/getStageList sends them.
/// </summary>
public class LiveTourSpotBand
{
	public LiveTourSpotBand(Dictionary<string, object> in_data)
	{
	}
}
