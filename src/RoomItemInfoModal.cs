/*
 * The detail window of a room item (shop or storage): its description and size, the limited-item
 * tag with the time left, and the buttons that the tutorial turns off.
 */
using UnityEngine;

public class RoomItemInfoModal : ChangeSizeModal
{
	[SerializeField]
	protected GameObject[] tutorialDisableBtns;
	[SerializeField]
	private UILabel txtDescription;
	[SerializeField]
	private UILabel txtSize;
	[SerializeField]
	private GameObject objLargeLimit;
	[SerializeField]
	private GameObject objSmallLimit;
	[SerializeField]
	protected UILabel labelLargeLimitDate;
	[SerializeField]
	protected UILabel labelSmallDate;

	protected RoomContext context;

	protected virtual void SetData()
	{
		txtDescription.text = itemData.description;
		txtSize.text = "床 " + itemData.width + "x" + itemData.depth + " 高さ " + itemData.height;
	}

	/// <summary>
	/// Shows the limited-item tag (of the layout in use) for a limited item.
	/// </summary>
	protected void SetLimit(bool in_isLimit)
	{
		objLargeLimit.SetActive(in_isLimit && isLarge);
		objSmallLimit.SetActive(in_isLimit && !isLarge);
	}

	/// <summary>
	/// The time left until in_endDate ("" once it has passed).
	/// </summary>
	protected string GetLimit(string in_endDate)
	{
		string left = RoomUtility.GetTimeTextOfTimeLeft(in_endDate);
		return left.Length > 0 ? "あと" + left : string.Empty;
	}
}
