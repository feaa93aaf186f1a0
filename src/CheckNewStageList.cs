/*
 * Before the tour is read: makes sure the cache holds master data, getting it when it is missing or
 * broken, then calls the given action.
 */
using System;
using UnityEngine;

public class CheckNewStageList : common_Controller
{
	Action endAction;

	public void SetActive(Action in_end)
	{
		endAction = in_end;
		if (!scene_Controller_MasterDat.IsMasterMissing())
		{
			setMasterEnd();
			return;
		}
		gameObject.AddComponent<scene_Controller_MasterDat>().getMasterData(gameObject, PlayerPrefs.GetString(scene_Controller_MasterDat.MASTER_VERSION_KEY));
	}

	void setMasterEnd()
	{
		if (endAction != null) endAction();
	}
}
