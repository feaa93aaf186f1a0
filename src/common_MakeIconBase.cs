using UnityEngine;

/// <summary>
/// The press handling of the item and chara buttons: a press held DETAIL_PRESS_TIME opens the
/// detail window (callDetail), and the tap that ends that press does nothing more (det_flg).
/// </summary>
public abstract class common_MakeIconBase : common_Controller
{
	public const float DETAIL_PRESS_TIME = 0.5f;

	/// <summary>
	/// The detail window was opened by the press now ending.
	/// </summary>
	public bool det_flg;

	bool pressing;
	float pressTime;

	/// <summary>
	/// Called from Update.
	/// </summary>
	public void checkCallDetail()
	{
		if (!pressing || det_flg) return;
		pressTime += Time.deltaTime;
		if (pressTime < DETAIL_PRESS_TIME) return;
		det_flg = true;
		callDetail();
	}

	// NGUI's press of the button.
	void OnPress(bool in_isDown)
	{
		pressing = in_isDown;
		if (!in_isDown) return;
		pressTime = 0f;
		det_flg = false;
	}

	public abstract void callDetail();
}
