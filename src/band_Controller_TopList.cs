using UnityEngine;

/// <summary>
/// The band menu's top list (20_PanelSelect): its buttons send to the band controller, and the
/// trophy button shows a mark while a trophy waits.
/// </summary>
public class band_Controller_TopList : common_Controller
{
	public GameObject trophyBadge;

	public void setActive(GameObject in_called)
	{
		foreach (UIButtonMessage button in GetComponentsInChildren<UIButtonMessage>(true)) button.target = in_called;
		checkBadge();
	}

	public void checkBadge()
	{
		if (trophyBadge != null) trophyBadge.SetActive(BadgeData.achievement);
	}
}
