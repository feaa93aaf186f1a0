/*
 * A category of avatar items (the tabs of the closet), as a tree: a category keyed by its id under
 * its parent, with its path of category ids from the top (categoryList, one per level, depth
 * levels) and the filter its tab applies. Main categories are the top row of tabs.
 */
using System.Collections.Generic;

public class MstAvatarItemCategoryData
{
	public int category_id { get; private set; }
	public AvatarEditDefine.FILTER_INDEX filter_index { get; private set; }
	public bool mainFlag { get; private set; }
	public int depth { get; private set; }
	public List<int> categoryList { get; private set; }
	public MstAvatarItemCategoryData parent { get; private set; }

	/// <summary>
	/// The categories one level down, or null for none.
	/// </summary>
	public Dictionary<int, MstAvatarItemCategoryData> sub { get; private set; }

	public MstAvatarItemCategoryData(AppData in_appData) : this(in_appData, null)
	{
	}

	MstAvatarItemCategoryData(AppData in_appData, MstAvatarItemCategoryData in_parent)
	{
		category_id = (int)in_appData["category_id"];
		filter_index = (AvatarEditDefine.FILTER_INDEX)(int)in_appData["filter_index"];
		mainFlag = (int)in_appData["main_flag"] == 1;
		parent = in_parent;
		categoryList = in_parent == null ? new List<int>() : new List<int>(in_parent.categoryList);
		categoryList.Add(category_id);
		depth = categoryList.Count;
		if (in_appData.ContainsKey("sub"))
		{
			sub = new Dictionary<int, MstAvatarItemCategoryData>();
			foreach (KeyValuePair<object, object> child in in_appData["sub"])
			{
				MstAvatarItemCategoryData category = new MstAvatarItemCategoryData((AppData)child.Value, this);
				sub.Add(category.category_id, category);
			}
		}
	}

	/// <summary>
	/// The category id of the given level of this category's path.
	/// </summary>
	public int GetCateGoryId(int in_depth)
	{
		return categoryList[in_depth];
	}
}
