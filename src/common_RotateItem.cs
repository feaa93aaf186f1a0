using UnityEngine;

/// <summary>
/// Turns its object about the y axis by an angle at speed degrees a second, then sends
/// callBackName to the caller (by default recvRotate_Harf: the first turn of the evolution shows
/// the back of the chara at its end).
/// </summary>
public class common_RotateItem : MonoBehaviour
{
	public float speed = 1440f;
	public string callBackName = "recvRotate_Harf";

	GameObject callObj;
	float left;

	public void setActive(float in_angle, GameObject in_callObj)
	{
		left = in_angle;
		callObj = in_callObj;
	}

	void Update()
	{
		if (left <= 0f) return;
		float step = Mathf.Min(left, speed * Time.deltaTime);
		transform.Rotate(0f, step, 0f);
		left -= step;
		if (left <= 0f && callObj != null) callObj.SendMessage(callBackName, SendMessageOptions.DontRequireReceiver);
	}
}
