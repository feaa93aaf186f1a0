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

	// ---------------------------------------------------------------
	// Release event rankings
	// ---------------------------------------------------------------

	Action<int, int, List<RankingInfo>, List<RankingInfo>> onEventRankingEnd;
	Action onEventRankingFailed;

	/// <summary>
	/// The ranking of an event type (Event/rankingData): in_end gets the user's rank and points, the
	/// ranking of all players and that of the user's friends.
	/// </summary>
	public void GetEventTotalRanking(int in_eventId, int in_eventType, Action<int, int, List<RankingInfo>, List<RankingInfo>> in_end)
	{
		ConnectContainer con = MakeEventContainer(serverConfig.event_rankingData, in_eventId, in_end, null);
		con.key_value.Add("event_type", in_eventType.ToString());
		getJson(con);
	}

	/// <summary>
	/// The ranking of an event's stage (Event/rankingStageData); in_failed, when given, is told
	/// instead of a retry when the server refuses it.
	/// </summary>
	public void GetEventStageRanking(int in_eventId, int in_stageId, Action<int, int, List<RankingInfo>, List<RankingInfo>> in_end, Action in_failed)
	{
		ConnectContainer con = MakeEventContainer(serverConfig.event_highScoreStageRanking, in_eventId, in_end, in_failed);
		con.key_value.Add("event_stage_id", in_stageId.ToString());
		getJson(con);
	}

	ConnectContainer MakeEventContainer(string in_path, int in_eventId, Action<int, int, List<RankingInfo>, List<RankingInfo>> in_end, Action in_failed)
	{
		onEventRankingEnd = in_end;
		onEventRankingFailed = in_failed;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_id", in_eventId.ToString());
		con.key_value.Add("offset", "0");
		con.key_value.Add("limit", RANKING_LIMIT.ToString());
		con.SuccessedCallBack = SetEventRanking;
		con.MissedCallBack = MissedEventRanking;
		return con;
	}

	/// <summary>
	/// "user_rank" (user_rank, user_score) and "ranking_data" ("user_ranking", "friend_ranking").
	/// </summary>
	void SetEventRanking(object i_json)
	{
		Dictionary<string, object> data = i_json as Dictionary<string, object>;
		Dictionary<string, object> user;
		Utility.CheckAndGetDictinaryData(data, "user_rank", out user);
		Dictionary<string, object> ranking;
		Utility.CheckAndGetDictinaryData(data, "ranking_data", out ranking);
		List<RankingInfo> friends = GetEventRankingList(ranking, "friend_ranking");
		friends.Sort((a, b) => a.rank - b.rank);
		SetRankingList(friends, false);
		onEventRankingEnd(Utility.changeIntItem(user, "user_rank"), Utility.changeIntItem(user, "user_score"), GetEventRankingList(ranking, "user_ranking"), friends);
	}

	void MissedEventRanking(object i_json)
	{
		if (onEventRankingFailed == null)
		{
			checkReTry(0, 0f);
			return;
		}
		onEventRankingFailed();
	}

	/// <summary>
	/// A line: rank, nickname, user_level, its points (total_point) or best score
	/// (total_max_score), user_id and leader_card.
	/// </summary>
	List<RankingInfo> GetEventRankingList(Dictionary<string, object> in_ranking, string in_key)
	{
		List<RankingInfo> list = new List<RankingInfo>();
		List<object> lines;
		if (in_ranking == null || !Utility.CheckAndGetListData(in_ranking, in_key, out lines)) return list;
		foreach (Dictionary<string, object> line in lines)
		{
			RankingInfo info = new RankingInfo();
			info.rank = Utility.changeIntItem(line, "rank");
			info.user_name = Utility.changeStringItem(line, "nickname");
			info.user_level = Utility.changeIntItem(line, "user_level");
			info.max_score = Utility.changeIntItem(line, line.ContainsKey("total_point") ? "total_point" : "total_max_score");
			info.isUser = Utility.changeLongItem(line, "user_id") == UserData.id;
			Dictionary<string, object> card;
			if (Utility.CheckAndGetDictinaryData(line, "leader_card", out card)) info.leaderCard = new CardInfo(card);
			list.Add(info);
		}
		SetRankingList(list, true);
		return list;
	}

	/// <summary>
	/// Numbers a ranking's lines for the ranking panel: the players' ranking by their ranks, a
	/// friend ranking (in rank order) by its own places from 1.
	/// </summary>
	public void SetRankingList(List<RankingInfo> in_rankingList, bool in_isAll)
	{
		for (int i = 0; i < in_rankingList.Count; i++)
		{
			in_rankingList[i].index = in_isAll ? in_rankingList[i].rank : i + 1;
		}
	}

	/// <summary>
	/// The user's rank and points in an event type (those of Event/rankingData).
	/// </summary>
	public void GetEventMyRanking(int in_eventId, int in_eventType, Action<int, int> in_end)
	{
		GetEventTotalRanking(in_eventId, in_eventType, (rank, point, all, friends) => in_end(rank, point));
	}
}
