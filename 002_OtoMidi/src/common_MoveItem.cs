using UnityEngine;

/// <summary>
/// Slides its object to a local position over moveTime seconds (after an optional wait); while it
/// moves move_Flg is true, and at the end callBackString is sent to callObj when set.
/// </summary>
public class common_MoveItem : MonoBehaviour
{
	public float moveTime = 0.3f;
	public bool move_Flg;
	public GameObject callObj;
	public string callBackString = string.Empty;

	Vector3 from;
	Vector3 to;
	float wait;
	float elapsed;

	public void MoveTo_X(float in_x)
	{
		Vector3 pos = transform.localPosition;
		MoveTo(new Vector3(in_x, pos.y, pos.z), 0f);
	}

	public void MoveTo(Vector2 in_pos)
	{
		MoveTo(new Vector3(in_pos.x, in_pos.y, transform.localPosition.z), 0f);
	}

	public void MoveTo(float in_x, float in_y, float in_wait)
	{
		MoveTo(new Vector3(in_x, in_y, transform.localPosition.z), in_wait);
	}

	void MoveTo(Vector3 in_to, float in_wait)
	{
		from = transform.localPosition;
		to = in_to;
		wait = in_wait;
		elapsed = 0f;
		move_Flg = true;
	}

	void Update()
	{
		if (!move_Flg) return;
		if (wait > 0f)
		{
			wait -= Time.deltaTime;
			from = transform.localPosition;
			return;
		}
		elapsed += Time.deltaTime;
		float t = moveTime > 0f ? Mathf.Clamp01(elapsed / moveTime) : 1f;
		transform.localPosition = Vector3.Lerp(from, to, t);
		if (t < 1f) return;
		move_Flg = false;
		if (callObj != null && callBackString != string.Empty) callObj.SendMessage(callBackString, SendMessageOptions.DontRequireReceiver);
	}
}
