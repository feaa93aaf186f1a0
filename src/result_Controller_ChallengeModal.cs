using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The modal of what the play cleared: each challenge cleared with what it gave, and the news of
/// what was opened; closing it tells the result ("endChallengeDisp").
/// </summary>
public class result_Controller_ChallengeModal : common_Controller
{
	public UILabel labelMessage;

	GameObject result_obj;

	/// <summary>
	/// in_challenges: the stage's challenges besides those cleared (the result passes none, and
	/// the modal shows only what was cleared).
	/// </summary>
	public void setActive(ChallengeInfo[] in_challenges, Dictionary<int, ChallengeInfo> in_newClears, string in_newInfo, GameObject in_result)
	{
		result_obj = in_result;
		string message = string.Empty;
		foreach (ChallengeInfo challenge in in_newClears.Values) {
			message += challenge.get_message;
		}
		labelMessage.text = message + in_newInfo;
	}

	void onPushClose()
	{
		result_obj.SendMessage("endChallengeDisp");
		Destroy(gameObject);
	}
}
