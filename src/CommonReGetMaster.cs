/*
 * Compares the master version of an index/checkVersion answer ("master_version") with the one the
 * cache holds, gets the master data again when they differ, then calls the given action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonReGetMaster : common_Controller
{
	Action endAction;

	/// <summary>
	/// The master data is being got again; screens that read it wait.
	/// </summary>
	public static bool isRunReGetMaster;

	public void SetActive(Action in_end, Dictionary<string, object> in_version)
	{
		endAction = in_end;
		string version = Utility.changeStringItem(in_version, "master_version", string.Empty);
		// the boot saves the master data without a version (""): it is the server's data of now, so of this version
		if (!scene_Controller_MasterDat.IsMasterMissing() && PlayerPrefs.GetString(scene_Controller_MasterDat.MASTER_VERSION_KEY) == string.Empty) PlayerPrefs.SetString(scene_Controller_MasterDat.MASTER_VERSION_KEY, version);
		if (!scene_Controller_MasterDat.IsMasterMissing() && PlayerPrefs.GetString(scene_Controller_MasterDat.MASTER_VERSION_KEY) == version)
		{
			setMasterEnd();
			return;
		}
		Messages.DebugLog("master version " + version + ": get master again");
		isRunReGetMaster = true;
		GameObject obj = new GameObject("00_DatMaster");
		obj.transform.parent = transform;
		obj.AddComponent<scene_Controller_MasterDat>().getMasterData(gameObject, version);
	}

	void setMasterEnd()
	{
		isRunReGetMaster = false;
		if (endAction != null) endAction();
	}
}
