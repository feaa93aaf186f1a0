/*
 * A category of room items (the tabs of the shop and the storage), as a tree: a category keyed
 * by its id under its parent, with its path of category ids from the top (categoryList, one per
 * level, depth levels) and the filter its tab applies. Main categories are the top row of tabs.
 */
using System.Collections.Generic;

public class MstRoomCategoryData
{
	public int category_id { get; private set; }
	public RoomDefine.FILTER_INDEX filter_index { get; private set; }
	public bool mainFlag { get; private set; }
	public int depth { get; private set; }
	public List<int> categoryList { get; private set; }
	public MstRoomCategoryData parent { get; private set; }

	/// <summary>
	/// The categories one level down, or null for none.
	/// </summary>
	public Dictionary<int, MstRoomCategoryData> sub { get; private set; }

	public MstRoomCategoryData(AppData in_appData, MstRoomCategoryData in_parent)
	{
		category_id = (int)in_appData["category_id"];
		filter_index = (RoomDefine.FILTER_INDEX)(int)in_appData["filter_index"];
		mainFlag = (int)in_appData["main_flag"] == 1;
		parent = in_parent;
		categoryList = in_parent == null ? new List<int>() : new List<int>(in_parent.categoryList);
		categoryList.Add(category_id);
		depth = categoryList.Count;
		if (in_appData.ContainsKey("sub"))
		{
			sub = new Dictionary<int, MstRoomCategoryData>();
			foreach (KeyValuePair<object, object> child in in_appData["sub"])
			{
				MstRoomCategoryData category = new MstRoomCategoryData((AppData)child.Value, this);
				sub.Add(category.category_id, category);
			}
		}
	}
}
