using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The mark of a bingo line just made, laid over its pieces (rows flat, columns upright, the
/// diagonals slanted): after it is shown the line's reward goes to the speech bubble and the next
/// line is told.
/// </summary>
public class BingoLineAnimator : common_Controller
{
	public const float SHOW_TIME = 1f;

	public void SetActive(int in_lineNumber, string in_itemName, Vector3 in_basePosition, Action in_next, Action<string> in_setText)
	{
		transform.position = in_basePosition;
		transform.localEulerAngles = new Vector3(0f, 0f, GetLineAngle(in_lineNumber));
		StartCoroutine(ShowLine(in_itemName, in_next, in_setText));
	}

	static float GetLineAngle(int in_lineNumber)
	{
		switch (in_lineNumber)
		{
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_A:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_B:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_C:
			return 90f;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_7:
			return -45f;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_8:
			return 45f;
		default:
			return 0f;
		}
	}

	IEnumerator ShowLine(string in_itemName, Action in_next, Action<string> in_setText)
	{
		yield return new WaitForSeconds(SHOW_TIME);
		in_setText(in_itemName);
		Destroy(gameObject);
		in_next();
	}
}
