using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tour areas the user can play, as tour/getTour last sent them, keyed by area id.
/// </summary>
public class TourData : MonoBehaviour
{
	public Dictionary<int, AreaInfo> tourList = new Dictionary<int, AreaInfo>();

	public void setAreaInfo(List<object> in_areas)
	{
		tourList = new Dictionary<int, AreaInfo>();
		foreach (object area in in_areas)
		{
			AreaInfo info = new AreaInfo();
			info.setAreaInfoOneByMaster(area as Dictionary<string, object>);
			tourList[info.id] = info;
		}
	}
}
