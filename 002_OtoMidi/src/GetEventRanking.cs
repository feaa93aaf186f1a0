using System;
using System.Collections.Generic;

/// <summary>
/// Gets a tour stage's ranking: all players (TourNew/getStageRanking) or the user's friends
/// (TourNew/getFriendRanking). The answer holds the user's own line ("user": rank, max_score) and
/// the "ranking" lines.
/// </summary>
public class GetEventRanking : common_Controller
{
	/// <summary>
	/// The ranking's lines asked for: the first RANKING_LIMIT.
	/// </summary>
	public const int RANKING_LIMIT = 100;

	/// <summary>
	/// The result code of a friend ranking refused because the user has no friend.
	/// </summary>
	public const int RESULT_NO_FRIEND = -3;

	Action<int, int, List<RankingInfo>> onRankingEnd;
	Action<int, bool, List<RankingInfo>> onFriendRankingEnd;

	/// <summary>
	/// Calls in_end with the user's rank and best score and the ranking's lines.
	/// </summary>
	public void GetTourRanking(int in_stage_id, Action<int, int, List<RankingInfo>> in_end)
	{
		onRankingEnd = in_end;
		ConnectContainer con = MakeContainer(serverConfig.tourNew_getStageRanking, in_stage_id);
		con.SuccessedCallBack = SetTourRanking;
		getJson(con);
	}

	/// <summary>
	/// Calls in_end with the user's rank among friends, whether the user has no friend, and the lines.
	/// </summary>
	public void GetTourFriendRanking(int in_stage_id, Action<int, bool, List<RankingInfo>> in_end)
	{
		onFriendRankingEnd = in_end;
		ConnectContainer con = MakeContainer(serverConfig.tourNew_getFriendRanking, in_stage_id);
		con.SuccessedCallBack = SetFriendRanking;
		con.MissedCallBack = MissedFriendRanking;
		getJson(con);
	}

	ConnectContainer MakeContainer(string in_path, int in_stage_id)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("tour_stage_id", in_stage_id.ToString());
		con.key_value.Add("offset", "0");
		con.key_value.Add("limit", RANKING_LIMIT.ToString());
		con.key_value.Add("is_event", "0");
		return con;
	}

	void SetTourRanking(object i_json)
	{
		Dictionary<string, object> user = GetUser(i_json);
		onRankingEnd(Utility.changeIntItem(user, "rank"), Utility.changeIntItem(user, "max_score"), GetRankingList(i_json));
	}

	void SetFriendRanking(object i_json)
	{
		onFriendRankingEnd(Utility.changeIntItem(GetUser(i_json), "rank"), false, GetRankingList(i_json));
	}

	void MissedFriendRanking(object i_json)
	{
		if (Utility.changeIntItem(i_json as Dictionary<string, object>, "result") != RESULT_NO_FRIEND)
		{
			missedGetJson(i_json);
			return;
		}
		onFriendRankingEnd(0, true, new List<RankingInfo>());
	}

	static Dictionary<string, object> GetUser(object i_json)
	{
		Dictionary<string, object> user;
		Utility.CheckAndGetDictinaryData(i_json as Dictionary<string, object>, "user", out user);
		return user;
	}

	static List<RankingInfo> GetRankingList(object i_json)
	{
		List<RankingInfo> list = new List<RankingInfo>();
		List<object> ranking;
		if (!Utility.CheckAndGetListData(i_json as Dictionary<string, object>, "ranking", out ranking)) return list;
		foreach (object line in ranking)
		{
			Dictionary<string, object> one = line as Dictionary<string, object>;
			RankingInfo info = new RankingInfo();
			info.rank = Utility.changeIntItem(one, "rank");
			info.index = info.rank;
			info.max_score = Utility.changeIntItem(one, "max_score");
			info.user_level = Utility.changeIntItem(one, "user_level");
			info.user_name = Utility.changeStringItem(one, "nickname");
			info.img_name = Utility.changeStringItem(one, "img_name");
			info.isUser = Utility.changeLongItem(one, "user_id") == UserData.id;
			Dictionary<string, object> card;
			if (Utility.CheckAndGetDictinaryData(one, "leader_card", out card)) info.leaderCard = new CardInfo(card);
			list.Add(info);
		}
		return list;
	}
}
