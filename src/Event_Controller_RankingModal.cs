/*
 * Shows a modal with the user's rank and best score in one event's ranking of the given type.
 * setActive opens the modal and sends the request with the user, event and ranking type;
 * setJsonData then fills both labels from the answer's "user" entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranking of an old weekend event (Ranking/getRanking, by the event's ranking_type): the
/// user's rank and best score in it.
/// </summary>
public class Event_Controller_RankingModal : common_Controller
{
	public UILabel labelUserRank;
	public UILabel labelUserScore;

	void Update()
	{
		checkEnd();
	}

	public void setActive(int i_event_id, int i_ranking_type, GameObject i_obj)
	{
		onModal_Appear();
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.ranking_getRanking;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_id", i_event_id.ToString());
		con.key_value.Add("ranking_type", i_ranking_type.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		Dictionary<string, object> user;
		// When the answer has no "user" entry, both labels show dashes instead of zeros.
		if (!Utility.CheckAndGetDictinaryData(i_json as Dictionary<string, object>, "user", out user))
		{
			labelUserRank.text = "-----";
			labelUserScore.text = "-----";
			return;
		}
		// The score label shows the user's best score (max_score), not their latest one.
		labelUserRank.text = Utility.changeIntItem(user, "rank").ToString();
		labelUserScore.text = Utility.changeIntItem(user, "max_score").ToString();
	}

	public void onPushClose()
	{
		onModal_Hide();
	}
}
