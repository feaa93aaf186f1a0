using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of a ranking window: a CreateTourRankButton for each line under rankingGrid, or the
/// empty-ranking label. Its tab button hands the window this panel to hide.
/// </summary>
public class RankingPanelController : common_Controller
{
	public Transform rankingGrid;
	public GameObject emptyLabel;
	public Color firstRankColor = Color.yellow;
	public Color otherRankColor = Color.white;

	Action<GameObject> callbackChangePanel;

	public void SetActive(List<RankingInfo> in_rankingList, Action<GameObject> in_changePanel, bool in_isEmpty, CreateTourRankButton.RankingType in_type)
	{
		callbackChangePanel = in_changePanel;
		SetActive();
		emptyLabel.SetActive(in_isEmpty);
		foreach (RankingInfo rank in in_rankingList)
		{
			GameObject obj = InstantiateObjects("Prefabs/1_TourItems/new/", "questRankingButton", rankingGrid.gameObject);
			obj.GetComponent<CreateTourRankButton>().SetActive(rank, rank.index == 1 ? firstRankColor : otherRankColor, null, in_type);
		}
		StartCoroutine(wait_reposition(rankingGrid.gameObject));
	}

	/// <summary>
	/// Shows the panel again as it was made.
	/// </summary>
	public void SetActive()
	{
		gameObject.SetActive(true);
	}

	void OnPushTab()
	{
		callbackChangePanel(gameObject);
	}
}
