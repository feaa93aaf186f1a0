using System.Collections.Generic;

/// <summary>
/// A tour area, keyed by tour_area_id: its name, text and kind (normal or event), the version of
/// its map, and its stages (from "tour_stage", in play order in stageIDs). It is new while one of
/// its stages is new, and cleared when all its stages are.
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
		tour_area_name = Utility.changeStringItem(in_master, "tour_area_name");
		tour_area_text = Utility.changeStringItem(in_master, "tour_area_text");
		areaType = (AREA_TYPE)Utility.changeIntItem(in_master, "area_type", (int)AREA_TYPE.NORMAL);
		sort_id = Utility.changeIntItem(in_master, "sort_id");
		banner_url = Utility.changeStringItem(in_master, "banner_url");
		version = Utility.changeFloatItem(in_master, "version");

		stageList = new Dictionary<int, TourStageInfo>();
		stageIDs = new List<int>();
		List<object> stages;
		if (Utility.CheckAndGetListData(in_master, "tour_stage", out stages))
		{
			foreach (object stage in stages)
			{
				addStage(new TourStageInfo(stage as Dictionary<string, object>));
			}
		}
		isNew = false;
		isCleard = stageList.Count > 0;
		foreach (TourStageInfo stage in stageList.Values)
		{
			isNew |= stage.isNew;
			isCleard &= stage.isCleard;
		}
	}

	/// <summary>
	/// Reads an area of a mini event.
	/// </summary>
	public void SetEventAreaInfoOne(Dictionary<string, object> in_data)
	{
		setAreaInfoOneByMaster(in_data);
	}

	public enum AREA_TYPE
	{
		NORMAL = 1,
		EVENT = 2,
	}

	public AREA_TYPE areaType = AREA_TYPE.NORMAL;
	public string tour_area_name = string.Empty;
	public string tour_area_text = string.Empty;
	public int sort_id;
	public string banner_url = string.Empty;
	public float version;
	public bool isNew;
	public bool isCleard;

	/// <summary>
	/// Its place in the list shown, counted from the oldest area.
	/// </summary>
	public int branch_number;

	public Dictionary<int, TourStageInfo> stageList = new Dictionary<int, TourStageInfo>();
	public List<int> stageIDs = new List<int>();

	public void addStage(TourStageInfo in_stage)
	{
		stageList[in_stage.id] = in_stage;
		if (!stageIDs.Contains(in_stage.id)) stageIDs.Add(in_stage.id);
	}

	/// <summary>
	/// The difficulty of its hardest stage.
	/// </summary>
	public int tour_difficult()
	{
		int difficult = 0;
		foreach (TourStageInfo stage in stageList.Values)
		{
			if (stage.stage_difficult > difficult) difficult = stage.stage_difficult;
		}
		return difficult;
	}

	/// <summary>
	/// The area's map: the prefab's name in its bundle, and the bundle's file name.
	/// </summary>
	public string getMapAreaAsset
	{
		get { return "Area" + id + "_map"; }
	}

	public string getMapAreaAssetFile
	{
		get { return getMapAreaAsset.ToLower(); }
	}
}
