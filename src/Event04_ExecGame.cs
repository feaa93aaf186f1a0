/*
 * Builds the game start request for this event type. The user and event ids are always sent; the
 * endpoint and id fields depend on the stage type and area mode, and OnSendExecGameFinished is the
 * success callback.
 */
using UnityEngine;

public class Event04_ExecGame : ExecGameBase
{
	protected override void SendExecGame ()
	{
		ReleaseEventStageInfo stageData = stageInfo as ReleaseEventStageInfo;
		ConnectContainer connectCon = new ConnectContainer();
		
		connectCon.key_value.Add( "user_id"        , UserData.id.ToString() );
		connectCon.key_value.Add( "event_id"       , SelectStageData.event_id.ToString() );
		if( stageData.stage_type == StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE )
		{
			connectCon.url = "http://game-api.example/1/EventType04/execEventExtraSp";
			connectCon.key_value.Add( "challenge_id" , SelectStageData.challenge_id.ToString() );
		}
		else
		{
			connectCon.key_value.Add( "event_tour_stage_id" , stageData.id.ToString() );
			// Only the floor and sp_challenge modes set an endpoint here, and only sp_challenge
			// adds challenge_id.
			switch( SelectStageData.area_mode )
			{
			case "floor":
				connectCon.url = "http://game-api.example/1/EventType04/execEvent";
				break;
			case "sp_challenge":
				connectCon.url = "http://game-api.example/1/EventType04/execEventExtra";
				connectCon.key_value.Add( "challenge_id" , SelectStageData.challenge_id.ToString() );
				break;
			}
		}
		connectCon.SuccessedCallBack = OnSendExecGameFinished;
		updData( connectCon );
	}
}
