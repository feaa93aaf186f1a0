/// <summary>
/// Starts the music game and keeps the result of the stage played last.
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
}
