/*
 * Builds and sends the request that starts play on a release-event stage through updData, choosing
 * the special-challenge endpoint with the challenge id when the stage is a special challenge, and
 * otherwise the regular endpoint keyed by the stage id.
 */
using UnityEngine;

public class Event02_ExecGame : ExecGameBase
{
	protected override void SendExecGame ()
	{
		ReleaseEventStageInfo stageInfo = this.stageInfo as ReleaseEventStageInfo;
		ConnectContainer container = new ConnectContainer ();
		
		container.key_value.Add ("user_id", UserData.id.ToString ());
		container.key_value.Add ("event_id", SelectStageData.event_id.ToString ());
		
		if (stageInfo.stage_type == StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE) { 
			container.url = "http://game.example/1/EventType02/execEventSp";
			container.key_value.Add ("challenge_id", SelectStageData.challenge_id.ToString ());
		} else {
			container.url = "http://game.example/1/EventType02/execEvent";
			container.key_value.Add ("event_stage_id", stageInfo.id.ToString ());
		}
		container.SuccessedCallBack = OnSendExecGameFinished;
		updData (container);
	}
}
