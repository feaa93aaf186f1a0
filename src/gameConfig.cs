/*
 * Game-wide settings: cache table groups, screen size, attribute and pop-up colours.
 */
using System.Collections.Generic;
using UnityEngine;

public static class gameConfig
{
	/// <summary>
	/// This app's version code; index/checkVersion's android_version_code above it asks for an update.
	/// </summary>
	public static int APP_VERSION_CODE = 100;

	/// <summary>
	/// System tables: table name to its file under the SYS cache folder.
	/// </summary>
	public static Dictionary<string, string> cacheSysGroup = new Dictionary<string, string>()
	{
		{ "sys_resource", "resource" },
	};

	/// <summary>
	/// Master tables read by name: table name to its file under the MAST cache folder (the master
	/// packs read their group files by file name).
	/// </summary>
	public static Dictionary<string, string> cacheMasterGroup = new Dictionary<string, string>();

	/// <summary>
	/// Cache folders written before the cache was encrypted, deleted once (see Utility.DeleteUnEncodeTexts).
	/// </summary>
	public static string[] DeleteEncodePaths = { "MAST", "SYS" };

	/// <summary>
	/// card_growth_type to growth_category, filled while the card experience table is read.
	/// </summary>
	public static Dictionary<int, int> dicExpGrowthCategory = new Dictionary<int, int>();

	/// <summary>
	/// The screen size the layout is made for.
	/// </summary>
	public static Vector2 JUST_SCREEN_SIZE = new Vector2(640f, 1136f);

	public static Color COLOR_FIRE_ATTRIBUTE = new Color(1f, 0.2f, 0.2f, 1f);
	public static Color COLOR_WATER_ATTRIBUTE = new Color(0.2f, 0.4f, 1f, 1f);
	public static Color COLOR_WOOD_ATTRIBUTE = new Color(0.2f, 0.8f, 0.2f, 1f);
	public static Color COLOR_LIGHT_ATTRIBUTE = new Color(1f, 0.9f, 0.1f, 1f);
	public static Color COLOR_DARK_ATTRIBUTE = new Color(0.6f, 0.2f, 0.8f, 1f);

	public static Color COLOR_POPUP_TITLE_PASSIVE = new Color(0.2f, 0.6f, 0.2f, 1f);
	public static Color COLOR_POPUP_TITLE_ACTIVE = new Color(0.8f, 0.3f, 0.1f, 1f);

	/// <summary>
	/// False while the tutorial runs: screens then lock what the tutorial does not show, and bands
	/// not the user's yet can be enrolled only after it.
	/// </summary>
	public static bool endTutorialMode = true;

	/// <summary>
	/// Score bonuses of a full combo and of a full combo with greats only.
	/// </summary>
	public static int FULL_COMBO_BONUS = 10000;
	public static int MASTER_COMBO_BONUS = 30000;

	public enum ATTRIBUTE_COLOR_TYPE
	{
		TYPE_GAME_BACKGROUND_COLOR_01,
		TYPE_NORMAL,
	}

	/// <summary>
	/// The colour of an attribute (1 fire to 5 dark); white for any other.
	/// </summary>
	public static Color GetAttributeColor(int in_attribute, ATTRIBUTE_COLOR_TYPE in_type)
	{
		return in_attribute >= 1 && in_attribute <= 5 ? Utility.GetAttributeColor(in_attribute) : Color.white;
	}

	/// <summary>
	/// The music score items a band evolution needs, by item id, in the order the screen shows them.
	/// </summary>
	public static int[] CONST_EVOLV_SCORE = { 101, 102, 103 };

	/// <summary>
	/// The item icons' atlas, once loaded.
	/// </summary>
	public static UIAtlas ItemAtlas;

	/// <summary>
	/// A music game is starting or running.
	/// </summary>
	public static bool isOtoGameRun;

	/// <summary>
	/// The grey (80/255) of a badge not earned yet.
	/// </summary>
	public static Color COLOR_GRAY_TYPE_80 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

	// Asset bundle folders of the room items, their animations and the avatar items.
	public static string RoomAssetBundlePath = "BundlesAndroid/Room/";
	public static string NormalAnimationAssetBundlePath = "BundlesAndroid/RoomAnimation/Normal/";
	public static string AvatarAnimationAssetBundlePath = "BundlesAndroid/RoomAnimation/Avatar/";
	public static string ItemAnimationAssetBundlePath = "BundlesAndroid/RoomAnimation/Item/";
	public static string AvatarAssetBundlePath = "BundlesAndroid/Avatar/";

	/// <summary>
	/// Sets the sprite a button shows (its image button's).
	/// </summary>
	public static void setButtonSprite(GameObject in_button, string in_spriteName)
	{
		in_button.GetComponent<UIImageButton>().target.spriteName = in_spriteName;
	}

	/// <summary>
	/// The green of a stamina booster's reward.
	/// </summary>
	public static Color COLOR_STAMINA_BOOSTER = new Color(110f / 255f, 200f / 255f, 40f / 255f, 1f);
}
