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

	/// <summary>
	/// The newest open stage (the highest id the user has open) of all areas, or null without one.
	/// </summary>
	public TourStageInfo GetMaxStage()
	{
		TourStageInfo max = null;
		foreach (AreaInfo area in tourList.Values)
		{
			foreach (TourStageInfo stage in area.stageList.Values)
			{
				if (stage.isOpen && (max == null || stage.id > max.id)) max = stage;
			}
		}
		return max;
	}
}
