using System;
using System.Collections.Generic;

/// <summary>
/// A stage that gives an extra gift for a time (quest/getStageGiftExtraMaster): the stage and its
/// quest, the gift's kind (ExtraStages.TYPE_...) and when the offer ends.
/// </summary>
public class ExtraStageInfo
{
	public int stage_id;
	public int quest_id;
	public int extra_type;
	public DateTime limitTime;

	public ExtraStageInfo(Dictionary<string, object> in_data)
	{
		stage_id = Utility.changeIntItem(in_data, "stage_id");
		quest_id = Utility.changeIntItem(in_data, "quest_id");
		extra_type = Utility.changeIntItem(in_data, "extra_type");
		limitTime = Utility.changeDateTime(Utility.changeStringItem(in_data, "limit_time"));
	}
}
