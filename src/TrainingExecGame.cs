/*
 * Runs a training session through the ExecGameBase steps. It first asks for a training token
 * through an added SendTourToken component. It then posts the user, studio, band and music ids.
 * Finally it hands powCardList to onExecFinished.
 */
using UnityEngine;

public class TrainingExecGame : ExecGameBase {

	protected override void IssueToken()
	{
		SendTourToken sendToken = gameObject.AddComponent<SendTourToken>();
		string url = "http://api.example/1/cache/setTrainigToken";
		sendToken.GetToken(url, OnIssueTokenFinished);
	}

	protected override void SendExecGame()
	{
		// stageInfo must be a StudioInfo, because its id and music_id are read through this cast.
		StudioInfo studio = stageInfo as StudioInfo;
		ConnectContainer container = new ConnectContainer();
		container.url = "http://api.example/1/TrainingNew/execTraining";
		container.key_value.Add("user_id", UserData.id.ToString());
		container.key_value.Add("studio_id", studio.id.ToString());
		container.key_value.Add("band_id", bandInfo.id.ToString());
		container.key_value.Add("music_id", studio.music_id.ToString());
		container.SuccessedCallBack = OnSendExecGameFinished;
		updData(container);
	}

	protected override void OnSendExecGameFinished(object in_json)
	{
		// The reply JSON is ignored; only powCardList is handed on, and only when a listener is
		// set.
		if(onExecFinished != null)
		{
			onExecFinished(powCardList);
		}
	}
}
