using System.Collections.Generic;

/// <summary>
/// A quest (a chapter of a band's story): its music, titles and stages, in play order in stageIDs.
/// </summary>
public class QuestInfo
{
	public int id;
	public int music_id;
	public string title_num = string.Empty;
	public string title_name = string.Empty;
	public Dictionary<int, StageInfoBase> stageList = new Dictionary<int, StageInfoBase>();
	public List<int> stageIDs = new List<int>();

	/// <summary>
	/// The ending story opens when every stage is cleared.
	/// </summary>
	public bool checkStoryEnd()
	{
		if (stageList.Count == 0) return false;
		foreach (StageInfoBase stage in stageList.Values)
		{
			if (!stage.checkStageClear()) return false;
		}
		return true;
	}
}
