/*
 * Holds one event's spot data and its areas, parsed from a server response. SetData clears the
 * area list, reads the spot fields from event_spot and builds one Event08_AreaInfo for each entry
 * in event_list, keyed by event_area_id. GetTimeLimitText turns end_date into a remaining-time
 * text using the server-adjusted clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Event08_EventData : common_Controller
{
	// ’Ê‚µID
	public int event_tour_spot_id;

	// ƒAƒjƒƒCƒxƒ“ƒg–¼
	public string tour_spot_name;

	// ƒAƒjƒƒCƒxƒ“ƒg‚²À–¾
	public string tour_spot_text;

	// ƒAƒjƒƒCƒxƒ“ƒg”wŒii LisÌß½İÃÞÊßÀÌ½—p j
	public string banner_url;

	// ƒvƒŒƒrƒ…[ƒrƒfƒIURLi ƒvƒŒƒrƒ…[‚ÉˆÚ‚éURL j
	public string pv_url;

	// ’Ê‚µŠJ—e(DBÌß½¦³İ¸Æ—øp)	2012-02-13 22:00:00
	public string start_date;
	
	// ’Ê‚µI—¹(DBÌß½¦³İ¸Æ—øp)	2012-02-13 22:00:00
	public string end_date;

	/*	ƒGƒŠƒAî•ñƒŠƒXƒg	*/
	public Dictionary<int, Event08_AreaInfo> areaList;

	public Event08_EventData()
	{
		Init ();
	}

	public Event08_EventData( Dictionary<string, object> in_data )
	{
		SetData ( in_data );
	}

	public void Init()
	{
		areaList = new Dictionary<int, Event08_AreaInfo> ();
	}

	/// <summary>
	/// Only the area list is cleared by Init; the spot fields are overwritten only when event_spot
	/// is present and is a dictionary.
	/// </summary>
	public void SetData( Dictionary<string, object> in_data )
	{
		// ƒf[ƒ^‰Šú‰»
		Init ();

		if( in_data.ContainsKey( "event_spot" )) {
			Dictionary<string, object> spotData = in_data["event_spot"] as Dictionary<string, object>;
			if( spotData != null ) {
				event_tour_spot_id = Utility.changeIntItem( spotData, "event_tour_spot_id", 0);
				tour_spot_name =  Utility.changeStringItem( spotData, "tour_spot_name", string.Empty );
				tour_spot_text = Utility.changeStringItem( spotData, "tour_spot_text", string.Empty );
				banner_url = Utility.changeStringItem( spotData, "banner_url", string.Empty );
				pv_url = Utility.changeStringItem( spotData, "pv_url", string.Empty );
				start_date = Utility.changeStringItem( spotData, "start_date", string.Empty );
				end_date = Utility.changeStringItem( spotData, "end_date", string.Empty );
			}
		}

		if( in_data.ContainsKey( "event_list" ) ){
			Dictionary<string, object> dataList = in_data[ "event_list" ] as Dictionary<string, object>;
			if( dataList != null ){
				foreach( KeyValuePair<string, object> item in dataList ){
					Event08_AreaInfo areaInfo = new Event08_AreaInfo();
					areaInfo.SetInfo( item.Value as Dictionary<string, object> );

					// The key is the parsed event_area_id, not the key in event_list, and
					// Dictionary.Add throws if two areas share an id.
					areaList.Add( areaInfo.event_area_id, areaInfo );
				}
			}
		}
	}

	/*	¶‚è’Ê‚µŠÔŽæ“¾	*/
	public string GetTimeLimitText()
	{
		string timeText = string.Empty;
		
		DateTime nowDate = new DateTime(); 
		nowDate = DateTime.Now.Add( UserData.seaver_date_diff );

		DateTime endDate = new DateTime();
		DateTime.TryParse( end_date, out endDate );

		TimeSpan ts = endDate - nowDate;
		// Shows the largest nonzero unit, and components truncate: 2 days 5 hours shows 2 days, 0
		// days 3 hours 20 minutes shows 3 hours, and 1 day 23 hours still shows 1 day; anything
		// under an hour shows minutes.
		if( ts.Days > 0 ){
			timeText = "あと" + ts.Days.ToString() + "日";
		}else if( ts.Hours > 0 ){
			timeText = "あと" + ts.Hours.ToString() + "時間";
		}else{
			timeText = "あと" + ts.Minutes.ToString() + "分";
		}

		return timeText;
	}
}
