/*
 * Shared special-challenge scene state: whether the player chose to challenge, plus the result
 * data.
 */
using UnityEngine;

public class SpChallengeCommonInfo
{
	public bool isChallenge;
	public ResultEventInfo resultEventInfo;

	public SpChallengeCommonInfo ()
	{
		this.isChallenge = false;
	}
}
