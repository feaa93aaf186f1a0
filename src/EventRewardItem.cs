using UnityEngine;

/// <summary>
/// An item the user gets from an event (a gacha's drop …): its picture, name and count, shown by
/// the variant's Play; isDisplayFinished once shown.
/// </summary>
public abstract class EventRewardItem : common_Controller
{
	public UISprite spriteRewardItem;
	public UILabel labelGetItemCount;
	public GameObject objectGetItemBg;
	public GameObject objectGetItemStarEffect;
	public AudioClip seGetItem;

	public bool isDisplayFinished;

	protected int itemType;
	protected int itemId;
	protected int getItemCount;
	protected int totalItemCount;
	protected string itemName = string.Empty;

	/// <summary>
	/// The item's picture is the sprite in_imageName, or (empty) the item's own icon.
	/// </summary>
	string imageName = string.Empty;

	public void SetActive(int in_itemType, int in_itemId, int in_getItemCount, string in_itemName, string in_imageName)
	{
		itemType = in_itemType;
		itemId = in_itemId;
		getItemCount = in_getItemCount;
		itemName = in_itemName;
		imageName = in_imageName;
		isDisplayFinished = false;
		Play();
	}

	protected abstract void Play();

	protected void SetRewardItemImage()
	{
		spriteRewardItem.spriteName = string.IsNullOrEmpty(imageName) ? ItemIcon.GetSpriteName(itemId, itemType) : imageName;
		spriteRewardItem.MakePixelPerfect();
	}
}
