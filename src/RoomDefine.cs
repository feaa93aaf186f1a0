/*
 * Constants of the room screens: the category a list opens on, the item filters of the shop and
 * storage tabs, the results of a purchase check, the visit list tabs, and the kinds of room content
 * and who may stand on them.
 */
public static class RoomDefine
{
	public enum CATEGORY_ID
	{
		NONE = 0,
	}

	// The shop and storage tab filters, numbered as the category master numbers them.
	public enum FILTER_INDEX
	{
		ALL = 1,
		NEW = 2,
		SALE = 3,
		LIMIT = 4,
		CUSTOM = 10,
		ROOM = 99,
	}

	public enum PURCHASE_STATUS
	{
		PERMIT = 0,
		NO_COIN = 1,
		NO_STONE = 2,
		NO_STORAGE = 3,
	}

	public enum VISIT_TAB
	{
		FRIEND,
		FROM_LIKE,
		TO_LIKE,
	}

	// Floor furniture stands on the floor grid, wall furniture hangs on the wall grid, border
	// furniture stands where the floor meets the wall (both grids); a group stands as one.
	public enum CONTENT_TYPE
	{
		FURNITURE_FLOOR = 1,
		FURNITURE_WALL = 2,
		FURNITURE_BORDER = 3,
		FURNITURE_GROUP = 4,
	}

	// Who may stand on a piece of furniture: the user's avatar, the partner, both or no one.
	public enum RIDE_TYPE
	{
		NONE = 0,
		SELF = 1,
		PARTNER = 2,
		BOTH = 3,
	}
}
