using UnityEngine;

/// <summary>
/// The combo bonus on the result: the full or master combo title and the bonus score.
/// </summary>
public class result_MakeComboBonusLabel : MonoBehaviour
{
	public GameObject fullComboTitle;
	public GameObject masterComboTitle;
	public UILabel labelBonus;

	public void setFullCombo(int in_bonus)
	{
		setBonus(in_bonus, false);
	}

	public void setMasterCombo(int in_bonus)
	{
		setBonus(in_bonus, true);
	}

	void setBonus(int in_bonus, bool in_master)
	{
		fullComboTitle.SetActive(!in_master);
		masterComboTitle.SetActive(in_master);
		labelBonus.text = "+" + in_bonus.ToString("#,0");
	}
}
