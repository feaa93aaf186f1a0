using UnityEngine;

/// <summary>
/// The modal after a lost stage: closing it goes on to the result's next step, its move button
/// goes back to the main menu (to make the band stronger); it tells the result which
/// ("end_LoserModal").
/// </summary>
public class result_LoserModal : common_Controller
{
	GameObject result_obj;

	public void setActive(GameObject in_result)
	{
		result_obj = in_result;
	}

	void onPushClose()
	{
		endModal(false);
	}

	void onPushMove()
	{
		endModal(true);
	}

	void endModal(bool in_move_flg)
	{
		result_obj.SendMessage("end_LoserModal", in_move_flg);
		Destroy(gameObject);
	}
}
