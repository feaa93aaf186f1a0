/*
 * What the avatar editing screens share: the avatar being dressed, the items chosen (in the shop
 * and in the closet, one per group), the tutorial, the room's side menu, where windows go and the
 * server calls. SaveAvatarItem dresses the avatar in the closet items chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AvatarEditContext : MonoBehaviour
{
	public AvatarEditModel avatar;
	public AvatarEditTutorial tutorial;
	public RoomSideMenu sideMenu;
	public Transform modalParent;
	public RoomConnect connect;

	/// <summary>
	/// The closet items chosen, by group (item ids).
	/// </summary>
	public Dictionary<AvatarDefine.GROUP, string> selectedClosetItemIdList;

	/// <summary>
	/// The shop items chosen, by group.
	/// </summary>
	public Dictionary<AvatarDefine.GROUP, AvatarEditItemShopDataBase> selectedAvatarItemData;

	/// <summary>
	/// The avatar shows what it wears again (the items tried on go).
	/// </summary>
	public void ResetAvatarSprite()
	{
		avatar.ResetParts();
	}

	/// <summary>
	/// Dresses the avatar in the chosen closet items that it can wear (in_closetItems: their owned
	/// copies by item id); closet items it wore in a group now left empty come off.
	/// </summary>
	public void SaveAvatarItem(Dictionary<string, List<UserAvatarItemData>> in_closetItems, Action in_callback)
	{
		List<string> ids = new List<string>();
		foreach (string itemId in selectedClosetItemIdList.Values)
		{
			if (in_closetItems.ContainsKey(itemId)) ids.Add(in_closetItems[itemId][0].user_avatar_item_id.ToString());
		}
		connect.SetAvatarItem(string.Join(",", ids), (appdata, status) =>
		{
			AvatarModelRoot model = avatar.modelRoot;
			foreach (KeyValuePair<AvatarDefine.GROUP, AvatarPackerInfo> worn in model.GetPackerInfoList())
			{
				if (in_closetItems.ContainsKey(worn.Value.partID) && !selectedClosetItemIdList.ContainsKey(worn.Key)) model.RemovePart(worn.Key);
			}
			foreach (KeyValuePair<AvatarDefine.GROUP, string> selected in selectedClosetItemIdList)
			{
				if (in_closetItems.ContainsKey(selected.Value)) model.SetPart(selected.Key, new AvatarPackerInfo(selected.Value));
			}
			ResetAvatarSprite();
			in_callback();
		});
	}
}
