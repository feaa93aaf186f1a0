using System.Collections;
using UnityEngine;

/// <summary>
/// Slides a screen part from one place to another; move_Flg is on while it moves. At the end the
/// object is told "EndApear".
/// </summary>
public class common_MoveItem : MonoBehaviour
{
	public float moveTime = 0.3f;
	public bool move_Flg;

	public void MoveStart(Vector3 in_from, Vector3 in_to)
	{
		StopAllCoroutines();
		StartCoroutine(Move(in_from, in_to));
	}

	IEnumerator Move(Vector3 in_from, Vector3 in_to)
	{
		move_Flg = true;
		float time = 0f;
		while (time < moveTime)
		{
			transform.localPosition = Vector3.Lerp(in_from, in_to, time / moveTime);
			yield return null;
			time += Time.deltaTime;
		}
		transform.localPosition = in_to;
		move_Flg = false;
		SendMessage("EndApear", SendMessageOptions.DontRequireReceiver);
	}
}
