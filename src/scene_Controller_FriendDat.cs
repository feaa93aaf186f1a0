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

	// ---------------------------------------------------------------
	// Friend search and requests, friend mail: each answer goes to in_callback; a refused request
	// shows the server's message
	// ---------------------------------------------------------------

	/// <summary>
	/// Players whose name holds in_name, in_limit from in_offset: {"users":[…], "total":…}.
	/// </summary>
	public void RequestFriendSearchName(System.Action<object> in_callback, string in_name, int in_offset, int in_limit)
	{
		ConnectContainer con = PageContainer(serverConfig.usr_searchNickName, in_callback, in_offset, in_limit);
		con.key_value.Add("nickname", in_name);
		getJson(con);
	}

	/// <summary>
	/// The player of a 9-digit ID, in the answer of RequestFriendSearchName.
	/// </summary>
	public void RequestFriendSearchId(System.Action<object> in_callback, string in_searchId)
	{
		ConnectContainer con = FriendContainer(serverConfig.usr_searchID, in_callback);
		con.key_value.Add("invite_code", in_searchId);
		getJson(con);
	}

	public void RequestFriend(System.Action<object> in_callback, long in_friendId)
	{
		ConnectContainer con = FriendContainer(serverConfig.frd_applyFriend, in_callback);
		con.key_value.Add("friend_id", in_friendId.ToString());
		updData(con);
	}

	/// <summary>
	/// Mail received, in_limit from in_offset: {"cnt":all, "present":[…]}.
	/// </summary>
	public void RequestReceiveMailList(System.Action<object> in_callback, int in_offset, int in_limit)
	{
		getJson(PageContainer(serverConfig.pre_getfriend, in_callback, in_offset, in_limit));
	}

	/// <summary>
	/// Mail sent, as RequestReceiveMailList.
	/// </summary>
	public void RequestSendMailList(System.Action<object> in_callback, int in_offset, int in_limit)
	{
		getJson(PageContainer(serverConfig.pre_getsendMsg, in_callback, in_offset, in_limit));
	}

	public void RequestDeleteMail(System.Action<object> in_callback, int in_seqId)
	{
		ConnectContainer con = FriendContainer(serverConfig.pre_deletePresent, in_callback);
		con.key_value.Add("seq_id", in_seqId.ToString());
		updData(con);
	}

	public void RequestMailRead(System.Action<object> in_callback, int in_seqId)
	{
		ConnectContainer con = FriendContainer(serverConfig.pre_FriendReadedMail, in_callback);
		con.key_value.Add("seq_id", in_seqId.ToString());
		updData(con);
	}

	public void RequestSendMessage(System.Action<object> in_callback, long in_friendId, string in_title, string in_subTitle, string in_comment)
	{
		ConnectContainer con = FriendContainer(serverConfig.frd_createPresent, in_callback);
		con.key_value.Add("friend_id", in_friendId.ToString());
		con.key_value.Add("title", in_title);
		con.key_value.Add("sub_title", in_subTitle);
		con.key_value.Add("comment", in_comment);
		updData(con);
	}

	ConnectContainer PageContainer(string in_path, System.Action<object> in_callback, int in_offset, int in_limit)
	{
		ConnectContainer con = FriendContainer(in_path, in_callback);
		con.key_value.Add("offset", in_offset.ToString());
		con.key_value.Add("limit", in_limit.ToString());
		return con;
	}

	ConnectContainer FriendContainer(string in_path, System.Action<object> in_callback)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = in_callback;
		con.MissedCallBack = FriendRequestMissed;
		return con;
	}

	void FriendRequestMissed(object in_json)
	{
		popErrorWindow(Utility.changeStringItem(in_json as Dictionary<string, object>, "message", "通信に失敗しました。"));
	}

	/// <summary>
	/// Ends the friendship with in_friendId.
	/// </summary>
	public void RequestFriendRelease(System.Action<object> in_callback, long in_friendId)
	{
		ConnectContainer con = FriendContainer(serverConfig.frd_deleteFriend, in_callback);
		con.key_value.Add("friend_id", in_friendId.ToString());
		updData(con);
	}
}
