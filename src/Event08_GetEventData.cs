/*
 * Fetches an event's data from the server and returns it through a callback. getEventData stores
 * the callback and builds the request, whose path holds the event type id as two digits (type 8
 * gives "EventType08"). On success, the JSON dictionary is parsed into an Event08_EventData, and
 * into an EventInfo when event_info is present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Event08_GetEventData : common_Controller
{

	Action<Event08_EventData, EventInfo> onGetEventDataEnd;

	// ƒCƒxƒ“ƒgî•ñ‚ÆŒŽŠÔƒCƒ}[ƒWî•ñ‚ðŽæ“¾‚·‚é
	public void getEventData( Action<Event08_EventData, EventInfo> in_onGetEventDataEnd, int in_eventId, int in_eventTypeId )
	{
		onGetEventDataEnd = in_onGetEventDataEnd ;
		ConnectContainer connect = new ConnectContainer();
		connect.url = "https://api.gameserver.example/1/" + string.Format( "EventType{0:D2}/getEventData", in_eventTypeId );
		connect.SuccessedCallBack = OnGetEventDataSuccess;
		connect.key_value.Add( "user_id",  UserData.id.ToString() );
		connect.key_value.Add( "event_id",  in_eventId.ToString() );
		getJson( connect );
	}

	void OnGetEventDataSuccess( System.Object in_json )
	{
		// json ‚©‚ç”z—ñ‚ðŽæ“¾
		Dictionary<string, object> jsonValue = in_json as Dictionary<string, object>;
		Event08_EventData eventData = new Event08_EventData( jsonValue );	// ƒCƒxƒ“ƒg‚Æ‚µ‚Ä‚ÌƒTƒCƒgîƒ

		// Stays null when the response has no event_info, and the callback then receives null.
		EventInfo eventInfo = null;

		//Œ»Ý‚ÌƒCƒxƒ“ƒgî•ñ‚à’Ç‰Á
		if( jsonValue.ContainsKey( "event_info" ) ) {
			Dictionary<string, object> eventTypeData = jsonValue[ "event_info" ] as Dictionary<string, object>;
			eventInfo = new EventInfo( eventTypeData );
		}

		// Without a stored callback, the parsed result is dropped.
		if( onGetEventDataEnd != null ){
			onGetEventDataEnd( eventData, eventInfo );
		}
	}
}
