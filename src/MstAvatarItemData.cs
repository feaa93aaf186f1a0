/// <summary>
/// One row of the avatar item and avatar parts masters (m_avatar_item, m_avatar_parts).
/// </summary>
public class MstAvatarItemData
{
	public int avatar_item_id;

	public MstAvatarItemData(AppData in_data)
	{
		avatar_item_id = (int)in_data["avatar_item_id"];
		name = (string)in_data["name"];
		description = (string)in_data["description"];
		group = (AvatarDefine.GROUP)(int)in_data["group"];
		gender_type = (AvatarEditDefine.GENDER_TYPE)(int)in_data["gender_type"];
		sale_price = (int)in_data["sale_price"];
		is_limit = (int)in_data["is_limit"] == 1;
		categoryList = new System.Collections.Generic.List<int>();
		foreach (AppData category in in_data["category_list"]) categoryList.Add((int)category);
	}

	public string name;
	public string description;

	/// <summary>
	/// The group the part is worn in.
	/// </summary>
	public AvatarDefine.GROUP group;

	/// <summary>
	/// Who can wear it: male, female or both (MIX) avatars.
	/// </summary>
	public AvatarEditDefine.GENDER_TYPE gender_type;

	/// <summary>
	/// What selling one pays.
	/// </summary>
	public int sale_price;

	/// <summary>
	/// A limited item: its sale warns that it cannot be had again.
	/// </summary>
	public bool is_limit;

	/// <summary>
	/// The category of each level of the category tree, from the top.
	/// </summary>
	public System.Collections.Generic.List<int> categoryList;
}
