using UnityEngine;

/// <summary>
/// Starts the game scene with a stage's settings, which the scene reads from here.
/// </summary>
public class OtoGameLauncher
{
	private static OtoGameLauncher instance;
	public static OtoGameLauncher Instance
	{
		get
		{
			if (instance == null) instance = new OtoGameLauncher();
			return instance;
		}
	}

	public string OtoGameSceneName = "OtoGame";
	public OtoStageConf StageConf;

	public void LaunchOtoGame(OtoStageConf in_conf)
	{
		StageConf = in_conf;
		Application.LoadLevel(OtoGameSceneName);
	}
}
