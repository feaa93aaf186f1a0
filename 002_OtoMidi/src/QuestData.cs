using System.Collections.Generic;

/// <summary>
/// The quests read, keyed by quest id.
/// </summary>
public static class QuestData
{
	public static Dictionary<int, QuestInfo> questList = new Dictionary<int, QuestInfo>();
}
