/*
 * The tutorial's steps, by which a step's end names the step it ends.
 */
public static class TutorialConfig
{
	public enum TUTORIAL_STEP
	{
	}
}
