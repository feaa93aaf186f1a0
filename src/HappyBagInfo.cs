using System.Collections.Generic;

/// <summary>
/// A happy bag of the shop (Shop/getHappybagList): its banner image, the store product it is sold
/// as (purchase_id), and how many more times it may be bought (buy_count of buy_limit; a negative
/// limit is no limit). A bag whose purchase was cut off half way carries the store's purchase.
/// </summary>
public class HappyBagInfo
{
	public int happy_bag_id;
	public int purchase_id;
	public string happy_bag_name = string.Empty;
	public string img_url = string.Empty;
	public float version_id;
	public int buy_limit;
	public int buy_count;

	public bool restoreFlg;
	public ProductInfo restoreProductInfo;

	public HappyBagInfo()
	{
	}

	public HappyBagInfo(Dictionary<string, object> in_data)
	{
		happy_bag_id = Utility.changeIntItem(in_data, "happy_bag_id");
		purchase_id = Utility.changeIntItem(in_data, "purchase_id");
		happy_bag_name = Utility.changeStringItem(in_data, "happy_bag_name");
		img_url = Utility.changeStringItem(in_data, "img_url");
		version_id = Utility.changeFloatItem(in_data, "version_id");
		buy_limit = Utility.changeIntItem(in_data, "buy_limit");
		buy_count = Utility.changeIntItem(in_data, "buy_count");
	}
}
