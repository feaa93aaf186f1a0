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

	/// <summary>
	/// Asks in_friendId to be a friend; the answer goes to in_callback.
	/// </summary>
	public void RequestFriend(System.Action<object> in_callback, long in_friendId)
	{
		updData(FriendContainer(serverConfig.frd_applyFriend, in_friendId, in_callback));
	}

	/// <summary>
	/// Ends the friendship with in_friendId; the answer goes to in_callback.
	/// </summary>
	public void RequestFriendRelease(System.Action<object> in_callback, long in_friendId)
	{
		updData(FriendContainer(serverConfig.frd_deleteFriend, in_friendId, in_callback));
	}

	/// <summary>
	/// Sends a mail to in_friendId; the answer goes to in_callback.
	/// </summary>
	public void RequestSendMessage(System.Action<object> in_callback, long in_friendId, string in_title, string in_subTitle, string in_comment)
	{
		ConnectContainer con = FriendContainer(serverConfig.frd_createPresent, in_friendId, in_callback);
		con.key_value.Add("title", in_title);
		con.key_value.Add("sub_title", in_subTitle);
		con.key_value.Add("comment", in_comment);
		updData(con);
	}

	ConnectContainer FriendContainer(string in_path, long in_friendId, System.Action<object> in_callback)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("friend_id", in_friendId.ToString());
		con.SuccessedCallBack = in_callback;
		return con;
	}
}
