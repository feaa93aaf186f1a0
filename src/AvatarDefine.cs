/*
 * Constants of the avatar: the groups its parts are worn in (one part per group; the closet can
 * take off the parts of some groups), the result of trying a part on, and the way it faces.
 */
using System.Collections.Generic;

public static class AvatarDefine
{
	public enum GROUP
	{
		BODY = 1,
		FACE = 2,
		HAIR = 3,
		TOPS = 4,
		BOTTOMS = 5,
		SHOES = 6,
		HAT = 7,
		ACCESSORY = 8,
	}

	public enum CHANGE_ITEM_STATUS
	{
		NONE,
		EQUIP,
		UN_EQUIP,
		NO_CHANGE,
	}

	public enum DIRECTION
	{
		LEFT,
		RIGHT,
	}

	public class GroupData
	{
		/// <summary>
		/// The closet can take the group's part off (the avatar may wear none).
		/// </summary>
		public bool equipCloset;

		public GroupData(bool in_equipCloset)
		{
			equipCloset = in_equipCloset;
		}
	}

	public static readonly Dictionary<GROUP, GroupData> GROUP_DATA_HASH = new Dictionary<GROUP, GroupData>
	{
		{ GROUP.BODY, new GroupData(false) },
		{ GROUP.FACE, new GroupData(false) },
		{ GROUP.HAIR, new GroupData(false) },
		{ GROUP.TOPS, new GroupData(true) },
		{ GROUP.BOTTOMS, new GroupData(true) },
		{ GROUP.SHOES, new GroupData(true) },
		{ GROUP.HAT, new GroupData(true) },
		{ GROUP.ACCESSORY, new GroupData(true) },
	};
}
