using UnityEngine;

/// <summary>
/// Starts the music game with a stage's settings, which the game scene reads from here, and keeps
/// the result of the stage played last.
/// </summary>
public class OtoGameLauncher
{
	static OtoGameLauncher instance;

	public static OtoGameLauncher Instance
	{
		get
		{
			if (instance == null) instance = new OtoGameLauncher();
			return instance;
		}
	}

	public OtoStageResult StageResult;

	public string OtoGameSceneName = "OtoGame";
	public OtoStageConf StageConf;

	public void LaunchOtoGame(OtoStageConf in_conf)
	{
		StageConf = in_conf;
		Application.LoadLevel(OtoGameSceneName);
	}
}
