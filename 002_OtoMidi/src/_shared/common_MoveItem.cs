using System;
using UnityEngine;

/// <summary>
/// Moves its object to a position in MOVE_TIME seconds (its local position, or with local_flg off
/// its world position); move_Flg is set while it moves, and the action set with SetCallBack runs
/// once when it arrives.
/// </summary>
public class common_MoveItem : MonoBehaviour
{
	public const float MOVE_TIME = 0.3f;

	public bool local_flg = true;
	public bool move_Flg;

	Vector3 from;
	Vector3 to;
	float time;
	Action callBack;

	public void SetCallBack(Action in_callBack)
	{
		callBack = in_callBack;
	}

	public void MoveTo(Vector3 in_to)
	{
		from = local_flg ? transform.localPosition : transform.position;
		to = in_to;
		time = 0f;
		move_Flg = true;
	}

	/// <summary>
	/// Puts the object at x = in_from, then moves it to x = in_to.
	/// </summary>
	public void MoveTo_X(float in_to, float in_from)
	{
		Vector3 pos = local_flg ? transform.localPosition : transform.position;
		pos.x = in_from;
		SetPosition(pos);
		pos.x = in_to;
		MoveTo(pos);
	}

	void Update()
	{
		if (!move_Flg) return;
		time += Time.deltaTime;
		SetPosition(Vector3.Lerp(from, to, time / MOVE_TIME));
		if (time < MOVE_TIME) return;
		move_Flg = false;
		Action end = callBack;
		callBack = null;
		if (end != null) end();
	}

	void SetPosition(Vector3 in_pos)
	{
		if (local_flg) transform.localPosition = in_pos;
		else transform.position = in_pos;
	}
}
