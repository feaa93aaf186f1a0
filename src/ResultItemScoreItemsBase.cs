using UnityEngine;

/// <summary>
/// The event points of a result: for clearing, the grade, the combo and the difficulty, and the
/// play's total.
/// </summary>
public class ResultItemScoreItemsBase : common_Controller
{
	public UILabel labelClearPoint;
	public UILabel labelRankPoint;
	public UILabel labelComboPoint;
	public UILabel labelDifficultyPoint;
	public UILabel labelPlayPoint;

	[HideInInspector]
	public bool isDisplayFinished;

	public void SetActive(ScoreItems in_items)
	{
		labelClearPoint.text = in_items.clearPoint.ToString();
		labelRankPoint.text = in_items.rankPoint.ToString();
		labelComboPoint.text = in_items.comboPoint.ToString();
		labelDifficultyPoint.text = in_items.difficultyPoint.ToString();
		labelPlayPoint.text = in_items.playScpre.ToString();
	}
}
