/*
 * An avatar item the user owns (one copy): which avatar it is for, the item, and whether it is
 * worn clothing (ITEM) or a body part (PARTS). sort_id orders the closet.
 */
public class UserAvatarItemData
{
	public int user_avatar_item_id { get; private set; }
	public int user_avatar_id { get; private set; }
	public int avatar_item_id { get; private set; }
	public AvatarEditDefine.ITEM_TYPE item_type { get; private set; }
	public int sort_id { get; set; }

	public UserAvatarItemData(AppData in_appData)
	{
		user_avatar_item_id = (int)in_appData["user_avatar_item_id"];
		user_avatar_id = (int)in_appData["user_avatar_id"];
		avatar_item_id = (int)in_appData["avatar_item_id"];
		item_type = (AvatarEditDefine.ITEM_TYPE)(int)in_appData["item_type"];
	}

	public MstAvatarItemData mstItem
	{
		get { return AvatarEditDataCache.mst.item[avatar_item_id]; }
	}
}
