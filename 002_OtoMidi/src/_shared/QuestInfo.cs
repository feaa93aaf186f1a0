using System.Collections.Generic;

/// <summary>
/// A quest (chapter) and its stages in order.
/// </summary>
public class QuestInfo
{
	public int id;
	public Dictionary<int, StageInfoBase> stageList;
	public List<int> stageIDs = new List<int>();
}
