/// <summary>
/// One row of the avatar item and avatar parts masters (m_avatar_item, m_avatar_parts).
/// </summary>
public class MstAvatarItemData
{
	public int avatar_item_id;

	public MstAvatarItemData(AppData in_data)
	{
		avatar_item_id = (int)in_data["avatar_item_id"];
	}
}
