using System.Collections.Generic;

/// <summary>
/// The quests read, keyed by quest id, with their stages.
/// </summary>
public static class QuestData
{
	public static Dictionary<int, QuestInfo> questList = new Dictionary<int, QuestInfo>();

	/// <summary>
	/// Takes the quests of quest/getQuest (quest_id, music_id, title_num, title_name and the stages
	/// of "stage_list") into questList, each replacing the one it had.
	/// </summary>
	public static void addQuestInfo(List<object> in_quests)
	{
		foreach (Dictionary<string, object> row in in_quests) {
			QuestInfo quest = new QuestInfo();
			quest.id = Utility.changeIntItem(row, "quest_id");
			quest.music_id = Utility.changeIntItem(row, "music_id");
			quest.title_num = Utility.changeStringItem(row, "title_num");
			quest.title_name = Utility.changeStringItem(row, "title_name");
			List<object> stages;
			if (Utility.CheckAndGetListData(row, "stage_list", out stages)) {
				foreach (Dictionary<string, object> stageRow in stages) {
					StageInfo stage = new StageInfo();
					stage.setStageOne(stageRow);
					quest.stageList[stage.id] = stage;
					quest.stageIDs.Add(stage.id);
				}
			}
			questList[quest.id] = quest;
		}
	}
}
