using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friend data from the server. getFriend_SearchFaceBookRank gets a stage's ranking among the
/// user's Facebook friends: the answer goes to the caller's setJsonData, a refusal's result code
/// to its setReturnRankingStr.
/// </summary>
public class scene_Controller_FriendDat : common_Controller
{
	GameObject called_obj;

	public void getFriend_SearchFaceBookRank(GameObject in_obj, int in_stage_id, int in_offset, int in_limit)
	{
		called_obj = in_obj;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.quest_rankFaceBook;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("stage_id", in_stage_id.ToString());
		con.key_value.Add("offset", in_offset.ToString());
		con.key_value.Add("limit", in_limit.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		called_obj.SendMessage("setJsonData", i_json);
	}

	public override void missedGetJson(object i_json)
	{
		called_obj.SendMessage("setReturnRankingStr", Utility.changeIntItem(i_json as Dictionary<string, object>, "result"));
	}
}
