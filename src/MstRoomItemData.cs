using System.Collections.Generic;

/// <summary>
/// One row of the room item master (m_room_item).
/// </summary>
public class MstRoomItemData
{
	public int room_item_id;

	public MstRoomItemData(Dictionary<string, object> in_data)
	{
		room_item_id = Utility.changeIntItem(in_data, "room_item_id");
		name = Utility.changeStringItem(in_data, "name");
		description = Utility.changeStringItem(in_data, "description");
		content_type = (RoomDefine.CONTENT_TYPE)Utility.changeIntItem(in_data, "content_type", (int)RoomDefine.CONTENT_TYPE.FURNITURE_FLOOR);
		is_overlay = Utility.changeIntItem(in_data, "is_overlay") == 1;
		ride_type = (RoomDefine.RIDE_TYPE)Utility.changeIntItem(in_data, "ride_type");
		width = Utility.changeIntItem(in_data, "width", 1);
		depth = Utility.changeIntItem(in_data, "depth", 1);
		height = Utility.changeIntItem(in_data, "height", 1);
		sale_price = Utility.changeIntItem(in_data, "sale_price");
		is_rare = Utility.changeIntItem(in_data, "is_rare") == 1;
		is_unsaleable = Utility.changeIntItem(in_data, "is_unsaleable") == 1;
		normal_animation = Utility.changeStringItem(in_data, "normal_animation");
		avatar_animation = Utility.changeStringItem(in_data, "avatar_animation");
		item_animation = Utility.changeStringItem(in_data, "item_animation");
		categoryList = new List<int>();
		List<object> categories;
		if (Utility.CheckAndGetListData(in_data, "category_list", out categories))
		{
			foreach (object category in categories) categoryList.Add(Utility.changeIntItem(category));
		}
	}

	public string name;
	public string description;
	public RoomDefine.CONTENT_TYPE content_type;

	/// <summary>
	/// A border item drawn with overlays over the furniture in front of and behind it.
	/// </summary>
	public bool is_overlay;
	public RoomDefine.RIDE_TYPE ride_type;

	// the size in grid cells: floor width (x), depth (z) and height
	public int width;
	public int depth;
	public int height;

	/// <summary>
	/// What the storage pays for one.
	/// </summary>
	public int sale_price;

	/// <summary>
	/// A limited item: its sale asks once more.
	/// </summary>
	public bool is_rare;
	public bool is_unsaleable;

	/// <summary>
	/// The category of each level of the category tree, from the top.
	/// </summary>
	public List<int> categoryList;

	// asset bundles of the animations that go with the item ("" for none)
	public string normal_animation;
	public string avatar_animation;
	public string item_animation;
}
