using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The badges of the play modes a stage is played in: a child badge for each mode, by its name,
/// shown when the stage has the mode.
/// </summary>
public class OtoGameEventModeDisp : MonoBehaviour
{
	public void SetBadgeActive(Dictionary<string, bool> in_modes)
	{
		foreach (Transform badge in transform)
		{
			bool isMode;
			badge.gameObject.SetActive(in_modes.TryGetValue(badge.name, out isMode) && isMode);
		}
	}
}
