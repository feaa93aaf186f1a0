/*
 * Static caches of the room screens. mst holds the room item master and the item categories;
 * user holds the shown room's items (placed and stored), the owned count of each item, and the
 * owners of the rooms seen, by user id. Room/getRoomData refills them (DeSerializingRoomJson).
 */
using System.Collections.Generic;

public static class RoomDataCache
{
	public static class mst
	{
		public static Dictionary<int, MstRoomItemData> item
		{
			get { return Cache.mst.roomItem; }
		}

		/// <summary>
		/// The top categories, by id.
		/// </summary>
		public static Dictionary<int, MstRoomCategoryData> category { get; private set; } = new Dictionary<int, MstRoomCategoryData>();

		public static void DeSerializingCategoryJson(AppData in_json)
		{
			category = new Dictionary<int, MstRoomCategoryData>();
			foreach (KeyValuePair<object, object> data in in_json)
			{
				MstRoomCategoryData roomCategory = new MstRoomCategoryData((AppData)data.Value, null);
				category.Add(roomCategory.category_id, roomCategory);
			}
		}
	}

	public static class user
	{
		/// <summary>
		/// The shown room's items, by user_room_item_id.
		/// </summary>
		public static Dictionary<int, UserRoomItemData> item { get; private set; } = new Dictionary<int, UserRoomItemData>();

		/// <summary>
		/// How many of each item (by room_item_id) the user owns, placed or stored.
		/// </summary>
		public static Dictionary<int, UserAvatarItemCountData> count { get; private set; } = new Dictionary<int, UserAvatarItemCountData>();

		/// <summary>
		/// The owners of the rooms seen, by user id.
		/// </summary>
		public static Dictionary<long, UserRoomInfoData> info { get; private set; } = new Dictionary<long, UserRoomInfoData>();

		public static UserRoomInfoData GetUserData(long in_userId)
		{
			UserRoomInfoData data;
			return info.TryGetValue(in_userId, out data) ? data : null;
		}

		public static void DeSerializingItemJson(AppData in_json)
		{
			item = new Dictionary<int, UserRoomItemData>();
			foreach (AppData data in in_json)
			{
				UserRoomItemData roomItem = new UserRoomItemData(data);
				item.Add(roomItem.user_room_item_id, roomItem);
			}
		}

		public static void DeSerializingItemCountJson(AppData in_json)
		{
			count = new Dictionary<int, UserAvatarItemCountData>();
			foreach (KeyValuePair<object, object> data in in_json)
			{
				UserAvatarItemCountData itemCount = new UserAvatarItemCountData((string)data.Key, (int)(AppData)data.Value);
				count.Add(itemCount.item_id, itemCount);
			}
		}

		public static void DeSerializingInfoJson(AppData in_json)
		{
			UserRoomInfoData data = new UserRoomInfoData(in_json);
			info[data.user_id] = data;
		}
	}

	/// <summary>
	/// Reads a Room/getRoomData answer: the owner, the items and their counts, the categories.
	/// </summary>
	public static void DeSerializingRoomJson(AppData in_json)
	{
		user.DeSerializingInfoJson(in_json["user_info"]);
		user.DeSerializingItemJson(in_json["item_list"]);
		user.DeSerializingItemCountJson(in_json["item_count"]);
		mst.DeSerializingCategoryJson(in_json["category_list"]);
	}
}
