/*
 * The avatar being dressed: its model (the parts it wears) and the parts drawn on it, which are
 * the worn ones with the items tried on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarEditModel : MonoBehaviour
{
	public AvatarModelRoot modelRoot;

	/// <summary>
	/// The item drawn in each group.
	/// </summary>
	public Dictionary<AvatarDefine.GROUP, int> drawParts { get; private set; } = new Dictionary<AvatarDefine.GROUP, int>();

	/// <summary>
	/// Draws the item on (EQUIP) or takes it off (UN_EQUIP).
	/// </summary>
	public void ChangeParts(int in_itemId, AvatarDefine.CHANGE_ITEM_STATUS in_status)
	{
		AvatarDefine.GROUP group = modelRoot.GetGroup(in_itemId.ToString());
		if (in_status == AvatarDefine.CHANGE_ITEM_STATUS.EQUIP)
		{
			drawParts[group] = in_itemId;
		}
		else if (in_status == AvatarDefine.CHANGE_ITEM_STATUS.UN_EQUIP)
		{
			drawParts.Remove(group);
		}
	}

	/// <summary>
	/// Draws the worn parts again.
	/// </summary>
	public void ResetParts()
	{
		drawParts = new Dictionary<AvatarDefine.GROUP, int>();
		foreach (KeyValuePair<AvatarDefine.GROUP, AvatarPackerInfo> part in modelRoot.GetPackerInfoList())
		{
			drawParts.Add(part.Key, int.Parse(part.Value.partID));
		}
	}
}
