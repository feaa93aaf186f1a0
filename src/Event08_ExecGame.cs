/*
 * Reports a finished game for this event type to the server: it posts the user id, the event id
 * and the id of the stage (cast to ReleaseEventStageInfo), and success is routed to
 * OnSendExecGameFinished.
 */
using UnityEngine;

public class Event08_ExecGame : ExecGameBase
{
	/*	ƒQ[ƒ€Š®—¹‘—M	*/
	protected override void SendExecGame()
	{
		ReleaseEventStageInfo stage = stageInfo as ReleaseEventStageInfo;

		ConnectContainer connect = new ConnectContainer();
		connect.key_value.Add( "user_id", UserData.id.ToString() );
		connect.key_value.Add( "event_id", SelectStageData.event_id.ToString() );
		connect.key_value.Add( "event_tour_stage_id", stage.id.ToString() );
		connect.url = "https://api.gameserver.example/1/EventType08/execEvent";
		connect.SuccessedCallBack = OnSendExecGameFinished;
		updData( connect );
	}
}
