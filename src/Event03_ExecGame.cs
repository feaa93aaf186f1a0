/// <summary>
/// ステージ実行処理
/// </summary>
public class Event03_ExecGame : ExecGameBase
{
	/// <summary>
	/// 開始通信
	/// </summary>
	protected override void SendExecGame ()
	{
		// The stage info is read as a release-event stage so that its id can be sent whether the
		// selected stage is a boss stage or a tour stage.
		ReleaseEventStageInfo releaseStageInfo = stageInfo as ReleaseEventStageInfo;

		// パラメータ準備
		ConnectContainer send = new ConnectContainer ();
		send.key_value.Add ("user_id", UserData.id.ToString ());
		send.key_value.Add ("event_id", SelectStageData.event_id.ToString ());

		// The two branches differ only in the parameter name that carries the stage id and in the
		// endpoint the request is sent to.
		if (SelectStageData.isBossStage) {
			send.key_value.Add ("event_enemy_stage_id", releaseStageInfo.id.ToString ());
			send.url = "http://game-server.example/1/EventType03/execEventSp";
		} else {
			send.key_value.Add ("event_tour_stage_id", releaseStageInfo.id.ToString ());
			send.url = "http://game-server.example/1/EventType03/execEvent";
		}
		// Once updData's request succeeds, the response json is passed on to
		// OnSendExecGameFinished.
		send.SuccessedCallBack = (object json) => {OnSendExecGameFinished(json);};

		updData (send);
	}
}
