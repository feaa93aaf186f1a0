using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gets the stages giving extra gifts now (quest/getStageGiftExtraMaster) into
/// ExtraStages.ex_gift_stage, keyed by stage id, then sends "EndGetExtraStage" to the caller.
/// </summary>
public class scene_Controller_GetExtraStage : common_Controller
{
	GameObject called_obj;

	public void getExtraStage(GameObject in_obj)
	{
		called_obj = in_obj;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.quest_getExtraStage;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		ExtraStages.ex_gift_stage = new Dictionary<int, ExtraStageInfo>();
		foreach (object stage in i_json as List<object>)
		{
			ExtraStageInfo extra = new ExtraStageInfo(stage as Dictionary<string, object>);
			ExtraStages.ex_gift_stage[extra.stage_id] = extra;
		}
		called_obj.SendMessage("EndGetExtraStage");
		Destroy(gameObject);
	}
}
