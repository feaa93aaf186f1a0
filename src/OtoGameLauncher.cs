using UnityEngine;

/// <summary>
/// Starts the music game with a stage's settings, which the game scene reads from here, and keeps
/// the result of the stage played last; the game scene goes on to the conclusion scene when the
/// play ends.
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

	public enum ERROR
	{
		NONE,
	}

	public OtoStageResult StageResult;

	public string OtoGameSceneName = "OtoGame";
	public string ConclusionSceneName = string.Empty;
	public OtoStageConf StageConf;

	public ERROR LaunchOtoGame(OtoStageConf in_conf)
	{
		StageConf = in_conf;
		Application.LoadLevel(OtoGameSceneName);
		return ERROR.NONE;
	}
}
