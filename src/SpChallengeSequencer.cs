/*
 * Base for the special-challenge scenes: Init resets the shared info and sets the scene index to
 * NONE, and subclasses step through SceneIndex in NextScene.
 */
using UnityEngine;

public abstract class SpChallengeSequencer : common_Controller
{
	public enum SceneIndex
	{
		NONE,
		START,
		SELECT,
		ROULETTE,
		FINISH,
	}

	protected int currentSceneIndex;

	public SpChallengeCommonInfo commonInfo;

	protected void Init ()
	{
		this.commonInfo = new SpChallengeCommonInfo ();
		this.currentSceneIndex = (int)SceneIndex.NONE;
	}

	public virtual void NextScene ()
	{
		
	}
}
