/// <summary>
/// An item the user holds: its id, name and count.
/// </summary>
public class ItemInfo
{
	public int id;
	public string name = string.Empty;
	public int item_cnt;

	// What the item master says of it (SetMaster): category (syurui: 1 effect, 2 instrument, 3 music
	// score), rarity, attribute, description, the experience it gives a chara, what using it costs
	// and what selling it brings.
	public int syurui;
	public int rare_id;
	public int zokusei_id;
	public string text = string.Empty;
	public int enchant_exp;
	public int need_soundoll;
	public int sell_soundoll;

	/// <summary>
	/// Seen by the user (the archive shows it).
	/// </summary>
	public bool open_flg;

	/// <summary>
	/// Reads an item master row: item_category_id, rarity_id, attr_id, description, enchant_exp,
	/// need_soundoll and sell_soundoll.
	/// </summary>
	public void SetMaster(System.Collections.Generic.Dictionary<string, object> in_master)
	{
		syurui = Utility.changeIntItem(in_master, "item_category_id");
		rare_id = Utility.changeIntItem(in_master, "rarity_id");
		zokusei_id = Utility.changeIntItem(in_master, "attr_id");
		text = Utility.changeStringItem(in_master, "description");
		enchant_exp = Utility.changeIntItem(in_master, "enchant_exp");
		need_soundoll = Utility.changeIntItem(in_master, "need_soundoll");
		sell_soundoll = Utility.changeIntItem(in_master, "sell_soundoll");
	}

	/// <summary>
	/// A material of the band screens' lists (effect, instrument or music score).
	/// </summary>
	public bool checkDisplayItem()
	{
		return syurui >= 1 && syurui <= 3;
	}

	/// <summary>
	/// The experience the item gives a chara of attribute in_attr: half as much again for the chara's own attribute.
	/// </summary>
	public int get_EnchantExp(int in_attr)
	{
		return zokusei_id == in_attr ? enchant_exp * 3 / 2 : enchant_exp;
	}
}
