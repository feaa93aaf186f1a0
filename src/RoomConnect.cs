/*
 * The server calls of the room scene (rooms, the room shop and storage, visits and likes, the
 * avatar's items). Each call posts the user id and its fields to Room/... or Avatar/..., and hands
 * the answer's data to its callback as AppData with status 0; a refusal goes to in_missed with the
 * refusal's result code, no answer to in_error.
 */
using System;
using System.Collections.Generic;

public class RoomConnect : common_Controller
{
	void Connect(string in_path, Dictionary<string, object> in_fields, Action<AppData, int> in_successed, Action<AppData, int> in_missed = null, Action in_error = null)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		foreach (KeyValuePair<string, object> field in in_fields) con.key_value.Add(field.Key, field.Value);
		con.SuccessedCallBack = data => in_successed(new MiniJsonData(data), 0);
		if (in_missed != null)
		{
			con.MissedCallBack = data => in_missed(new MiniJsonData(data), Utility.changeIntItem(data as Dictionary<string, object>, "result"));
		}
		if (in_error != null)
		{
			con.ConnectErrorCallBack = (kind, wait) => in_error();
		}
		getJson(con);
	}

	/// <summary>
	/// A user's room: its owner, the items (placed and stored) with their counts, the categories.
	/// </summary>
	public void GetRoomData(long in_userId, Action<AppData, int> in_successed)
	{
		Connect("Room/getRoomData", new Dictionary<string, object> { { "target_user_id", in_userId } }, in_successed);
	}

	/// <summary>
	/// The room shop: the room extension (before/after) and the items on sale.
	/// </summary>
	public void GetRoomShopItemList(Action<AppData, int> in_successed, Action<AppData, int> in_missed, Action in_error)
	{
		Connect("Room/getShopItemList", new Dictionary<string, object>(), in_successed, in_missed, in_error);
	}

	/// <summary>
	/// Buys a shop item into the storage or placed at floor cell (x, z).
	/// </summary>
	public void PurchaseItem(int in_roomShopItemId, bool in_isStorage, int in_x, int in_z, int in_direction, Action<AppData, int> in_successed)
	{
		Connect("Room/purchaseItem", new Dictionary<string, object>
		{
			{ "room_shop_item_id", in_roomShopItemId }, { "is_storage", in_isStorage ? 1 : 0 }, { "x", in_x }, { "z", in_z }, { "direction", in_direction },
		}, in_successed);
	}

	/// <summary>
	/// Extends the room to the next size.
	/// </summary>
	public void ExtendRoom(Action<AppData, int> in_successed, Action<AppData, int> in_missed, Action in_error)
	{
		Connect("Room/extendRoom", new Dictionary<string, object>(), in_successed, in_missed, in_error);
	}

	/// <summary>
	/// Places a stored item at floor cell (x, z).
	/// </summary>
	public void PutItem(int in_userRoomItemId, int in_x, int in_z, int in_direction, Action<AppData, int> in_successed)
	{
		Connect("Room/putItem", new Dictionary<string, object>
		{
			{ "user_room_item_id", in_userRoomItemId }, { "x", in_x }, { "z", in_z }, { "direction", in_direction },
		}, in_successed);
	}

	/// <summary>
	/// Takes placed items (user_room_item_ids, comma separated) into the storage.
	/// </summary>
	public void StoreItems(string in_userRoomItemIds, Action<AppData, int> in_successed)
	{
		Connect("Room/storeItem", new Dictionary<string, object> { { "user_room_item_ids", in_userRoomItemIds } }, in_successed);
	}

	/// <summary>
	/// Sells stored items (user_room_item_ids, comma separated).
	/// </summary>
	public void SellItem(string in_userRoomItemIds, Action<AppData, int> in_successed)
	{
		Connect("Room/sellItem", new Dictionary<string, object> { { "user_room_item_ids", in_userRoomItemIds } }, in_successed);
	}

	/// <summary>
	/// The rooms to visit: friends, who liked the user's room, whose rooms the user liked, and the counts.
	/// </summary>
	public void GetVisitList(Action<AppData, int> in_successed, Action<AppData, int> in_missed, Action in_error)
	{
		Connect("Room/getVisitList", new Dictionary<string, object>(), in_successed, in_missed, in_error);
	}

	/// <summary>
	/// A room owner's profile and deck; the answer's data as it came.
	/// </summary>
	public void GetProfile(long in_targetUserId, Action<object> in_successed)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + "Room/getProfile";
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("target_user_id", in_targetUserId.ToString());
		con.SuccessedCallBack = in_successed;
		getJson(con);
	}

	/// <summary>
	/// Likes a room; the answer tells the reward.
	/// </summary>
	public void ActLike(long in_targetUserId, Action<AppData, int> in_successed)
	{
		Connect("Room/actLike", new Dictionary<string, object> { { "target_user_id", in_targetUserId } }, in_successed);
	}

	/// <summary>
	/// Sells avatar items: in_count of item in_avatarItemId.
	/// </summary>
	public void sellAvatarItem(int in_avatarItemId, int in_count, Action<AppData, int> in_successed)
	{
		Connect("Avatar/sellItem", new Dictionary<string, object> { { "avatar_item_id", in_avatarItemId }, { "count", in_count } }, in_successed);
	}

	/// <summary>
	/// Dresses the avatar in the owned items user_avatar_item_ids (comma separated).
	/// </summary>
	public void SetAvatarItem(string in_userAvatarItemIds, Action<AppData, int> in_successed)
	{
		Connect("Avatar/setAvatarItem", new Dictionary<string, object> { { "user_avatar_item_ids", in_userAvatarItemIds } }, in_successed);
	}
}
