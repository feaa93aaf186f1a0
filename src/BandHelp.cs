/*
 * Help modal for band features. Each topic button spawns a fresh tutorial object for training or
 * evolution and then hides the modal. Close only hides it.
 */
using UnityEngine;

public class BandHelp : common_Controller
{
	public void SetActive()
	{
		onModal_Appear();
	}

	public void OnPushTraining()
	{
		GameObject tutorialObject = new GameObject("tutorial");
		tutorialObject.AddComponent<SubTutorialController>().SetActive(SubTutorialController.TUTORIAL_TYPE.BAND_TRAINING, true, null);
		onModal_Hide();
	}

	public void OnPushEvolution()
	{
		GameObject tutorialObject = new GameObject("tutorial");
		tutorialObject.AddComponent<SubTutorialController>().SetActive(SubTutorialController.TUTORIAL_TYPE.BAND_EVOLUTION, true, null);
		onModal_Hide();
	}

	public void OnPushClose()
	{
		onModal_Hide();
	}
}
