using UnityEngine;

/// <summary>
/// The base of a menu that pages between screens: the next screen slides in over the one before.
/// </summary>
public class RootController : common_Controller
{
	// 次の画面を右から入れる
	public void onMoveItems_StartMove(GameObject in_next, GameObject in_before)
	{
		MoveItems(in_next, in_before, 1f);
	}

	// 前の画面を左から戻す
	public void onMoveItems_EndMove(GameObject in_next, GameObject in_before)
	{
		MoveItems(in_next, in_before, -1f);
	}

	void MoveItems(GameObject in_next, GameObject in_before, float in_direction)
	{
		Vector3 width = new Vector3(gameConfig.JUST_SCREEN_SIZE.x * in_direction, 0f, 0f);
		GetMover(in_next).MoveStart(width, Vector3.zero);
		if (in_before != null)
		{
			GetMover(in_before).MoveStart(in_before.transform.localPosition, -width);
		}
	}

	common_MoveItem GetMover(GameObject in_obj)
	{
		common_MoveItem mover = in_obj.GetComponent<common_MoveItem>();
		if (mover == null) mover = in_obj.AddComponent<common_MoveItem>();
		return mover;
	}
}
