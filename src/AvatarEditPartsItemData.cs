/*
 * A body part offered for the avatar (the parts listing), by its item id.
 */
public class AvatarEditPartsItemData
{
	public int item_id { get; private set; }

	public AvatarEditPartsItemData(AppData in_appData)
	{
		item_id = (int)in_appData["item_id"];
	}
}
