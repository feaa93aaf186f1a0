/// <summary>
/// The tutorial's settings: TUTORIAL_STEP names the step a tutorial part ends on
/// (ITutorialCallback.EndStep); no built file names a step yet.
/// </summary>
public static class TutorialConfig
{
	public enum TUTORIAL_STEP
	{
	}
}
