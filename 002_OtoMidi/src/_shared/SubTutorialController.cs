using System;
using UnityEngine;

/// <summary>
/// The short tutorial of a menu: shown the first time the menu opens (or when asked for from the
/// help), then the menu goes on.
/// </summary>
public class SubTutorialController : common_Controller
{
	public enum TUTORIAL_TYPE
	{
		BAND_TRAINING,
		BAND_EVOLUTION,
	}

	private Action endAction;

	public void SetActive(TUTORIAL_TYPE in_type, bool in_force, Action in_end)
	{
		endAction = in_end;
		string key = "SUB_TUTORIAL_" + in_type;
		if (!in_force && PlayerPrefs.GetInt(key, 0) != 0)
		{
			EndTutorial();
			return;
		}
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
		InstantiateObjects("Prefabs/TutrialItems/", "SubTutorial_" + in_type, gameObject);
	}

	// チュートリアルを閉じた時
	public void EndTutorial()
	{
		if (endAction != null) endAction();
		Destroy(gameObject);
	}
}
