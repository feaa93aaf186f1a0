/*
 * Sets the text of a serialized label.
 */
using UnityEngine;

public class FundSettlementInfo : MonoBehaviour
{
	[SerializeField] private UILabel descriptionText;

	public void SetDescriptionText(string text)
	{
		descriptionText.text = text;
	}
}
