using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen's first-time tutorial: asks the server whether the user has seen it
/// (subTutorial/getSubTutorialStatus, "status_flg" 1 when seen); an unseen one (or any, when
/// forced) shows its tutorial window and, once it closes, is marked seen
/// (subTutorial/setSubTutorialStatus). Then the end action runs and the object goes.
/// </summary>
public class SubTutorialController : common_Controller
{
	public enum TUTORIAL_TYPE
	{
		BAND_TRAINING = 1,
		BAND_EVOLUTION = 2,
	}

	TUTORIAL_TYPE tutorialType;
	bool forceFlg;
	Action endAction;

	public void SetActive(TUTORIAL_TYPE in_type, bool in_force, Action in_endAction)
	{
		tutorialType = in_type;
		forceFlg = in_force;
		endAction = in_endAction;
		ConnectContainer con = NewContainer(serverConfig.sub_getTutorial);
		con.SuccessedCallBack = SetStatus;
		getJson(con);
	}

	ConnectContainer NewContainer(string in_path)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("tutorial_type", (int)tutorialType);
		return con;
	}

	void SetStatus(object i_json)
	{
		bool seen = Utility.changeIntItem(i_json as Dictionary<string, object>, "status_flg") == 1;
		if (seen && !forceFlg)
		{
			End();
			return;
		}
		GameObject modal = InstantiateObjects("Prefabs/TutrialItems/", "SubTutorial_" + tutorialType, ObjectManager.Instance.MainAnchor);
		modal.GetComponent<tutrial_ModalController>().setActive(SetSeen);
	}

	void SetSeen()
	{
		ConnectContainer con = NewContainer(serverConfig.sub_updTutorial);
		con.SuccessedCallBack = json => End();
		updData(con);
	}

	void End()
	{
		if (endAction != null) endAction();
		Destroy(gameObject);
	}
}
