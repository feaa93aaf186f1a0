/*
 * Requests the tour friend list for the current user id and turns each returned entry into a
 * SupportInfo, then passes the list to the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class tour_GetSupportInfo : common_Controller {
	Action<List<SupportInfo>> CallBack;

		public void GetSupportInfo(Action<List<SupportInfo>> callback) {
		CallBack = callback;
		ConnectContainer getJsonParameter = new ConnectContainer ();
		getJsonParameter.url = "http://api.example/1/TourNew/getTourFriendList";

		getJsonParameter.key_value.Add ("user_id", UserData.id);
		getJson (getJsonParameter);
	}

	public override void setJsonData (object i_json) {
		List<SupportInfo> friendlist = new List<SupportInfo>();
		foreach (object supportT in (i_json as List<object>)) {
			SupportInfo support = new SupportInfo(supportT as Dictionary<string,object>);
			// Entries without a leader card are dropped.
			if(support.leaderCard != null) {
				friendlist.Add(support);
			}
		}
		CallBack.Invoke (friendlist);
	}

	public override void missedGetJson (object i_json) {
		// On failure the callback still runs, with an empty list.
		CallBack.Invoke (new List<SupportInfo>());
	}
}
