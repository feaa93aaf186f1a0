/// <summary>
/// An item of the medal shop: the item, its name and price in medals, and its sale price.
/// </summary>
public class ShopItemInfo
{
	public int sort_order;
	public ItemInfo Item = new ItemInfo();
	public string shop_name = string.Empty;
	public int price;
	public bool sale_flg;
	public int sale_price;
}
