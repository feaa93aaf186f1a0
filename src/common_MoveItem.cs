using System;
using UnityEngine;

/// <summary>
/// Slides its object to a position over moveTime seconds (after an optional wait): its local
/// position, or with local_flg off its world position. While it moves move_Flg is true; at the end
/// the action set with SetCallBack runs once, and callBackString is sent to callObj when set.
/// </summary>
public class common_MoveItem : MonoBehaviour
{
	public float moveTime = 0.3f;
	public bool local_flg = true;
	public bool move_Flg;
	public GameObject callObj;
	public string callBackString = string.Empty;

	Vector3 from;
	Vector3 to;
	float wait;
	float elapsed;
	Action callBack;

	public void SetCallBack(Action in_callBack)
	{
		callBack = in_callBack;
	}

	public void MoveTo_X(float in_x)
	{
		Vector3 pos = Position;
		MoveTo(new Vector3(in_x, pos.y, pos.z), 0f);
	}

	/// <summary>
	/// Puts the object at x = in_from, then moves it to x = in_to.
	/// </summary>
	public void MoveTo_X(float in_to, float in_from)
	{
		Vector3 pos = Position;
		pos.x = in_from;
		Position = pos;
		MoveTo_X(in_to);
	}

	public void MoveTo(Vector3 in_pos)
	{
		MoveTo(in_pos, 0f);
	}

	public void MoveTo(Vector2 in_pos)
	{
		MoveTo(new Vector3(in_pos.x, in_pos.y, Position.z), 0f);
	}

	public void MoveTo(float in_x, float in_y, float in_wait)
	{
		MoveTo(new Vector3(in_x, in_y, Position.z), in_wait);
	}

	void MoveTo(Vector3 in_to, float in_wait)
	{
		from = Position;
		to = in_to;
		wait = in_wait;
		elapsed = 0f;
		move_Flg = true;
	}

	Vector3 Position
	{
		get { return local_flg ? transform.localPosition : transform.position; }
		set
		{
			if (local_flg) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		if (!move_Flg) return;
		if (wait > 0f)
		{
			wait -= Time.deltaTime;
			from = Position;
			return;
		}
		elapsed += Time.deltaTime;
		float t = moveTime > 0f ? Mathf.Clamp01(elapsed / moveTime) : 1f;
		Position = Vector3.Lerp(from, to, t);
		if (t < 1f) return;
		move_Flg = false;
		Action end = callBack;
		callBack = null;
		if (end != null) end();
		if (callObj != null && callBackString != string.Empty) callObj.SendMessage(callBackString, SendMessageOptions.DontRequireReceiver);
	}
}
