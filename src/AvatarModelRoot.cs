/*
 * The avatar's model: the part it wears in each group, and the group an item is worn in.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarModelRoot : MonoBehaviour
{
	private Dictionary<AvatarDefine.GROUP, AvatarPackerInfo> packerInfoList = new Dictionary<AvatarDefine.GROUP, AvatarPackerInfo>();

	/// <summary>
	/// The parts worn, by group (a copy).
	/// </summary>
	public Dictionary<AvatarDefine.GROUP, AvatarPackerInfo> GetPackerInfoList()
	{
		return new Dictionary<AvatarDefine.GROUP, AvatarPackerInfo>(packerInfoList);
	}

	public AvatarDefine.GROUP GetGroup(string in_itemId)
	{
		return AvatarEditDataCache.mst.item[int.Parse(in_itemId)].group;
	}

	public void SetPart(AvatarDefine.GROUP in_group, AvatarPackerInfo in_part)
	{
		packerInfoList[in_group] = in_part;
	}

	public void RemovePart(AvatarDefine.GROUP in_group)
	{
		packerInfoList.Remove(in_group);
	}
}
