using UnityEngine;

/// <summary>
/// The tour event panel: its event pages (as the free music event) come back to it with their back
/// button.
/// </summary>
public class TourEventController : common_Controller
{
	/// <summary>
	/// An event page goes back (in_isReload: after a change that the panel must read again): the
	/// page slides out and ends.
	/// </summary>
	public void OnPushBackButtonPanel(GameObject in_panel, bool in_isReload)
	{
		onMoveItems_EndMove(null, in_panel);
		in_panel.GetComponent<common_Controller>().endFlg = true;
	}
}
