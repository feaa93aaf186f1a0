using UnityEngine;

/// <summary>
/// A judgement's count on the result (perfect, good, bad, miss), on the label of the same object.
/// </summary>
public class result_MakeComboLabelEff : MonoBehaviour
{
	public void setActive(int in_count)
	{
		GetComponent<UILabel>().text = in_count.ToString();
	}
}
