using System.Collections.Generic;

/// <summary>
/// A tour area, keyed by tour_area_id.
/// </summary>
public class AreaInfo
{
	public int id;

	/// <summary>
	/// Reads an area of the tour master.
	/// </summary>
	public virtual void setAreaInfoOneByMaster(Dictionary<string, object> in_master)
	{
		id = Utility.changeIntItem(in_master, "tour_area_id");
	}

	/// <summary>
	/// Reads an area of a mini event.
	/// </summary>
	public void SetEventAreaInfoOne(Dictionary<string, object> in_data)
	{
		id = Utility.changeIntItem(in_data, "tour_area_id");
	}
}
