using System.Collections.Generic;

/// <summary>
/// A product of the purchase item master (m_purchase_item): its store product id, its kind
/// (0 stones, 1 happy bags) and its price in yen.
/// </summary>
public class PurchaseItemInfo
{
	public int purchase_id;
	public string product_id = string.Empty;
	public int purchase_type;
	public string purchase_name = string.Empty;
	public int money;

	/// <summary>
	/// The shop's own id for the product (a happy bag id), set by the shop.
	/// </summary>
	public string product_sub_id = string.Empty;

	public PurchaseItemInfo()
	{
	}

	public PurchaseItemInfo(Dictionary<string, object> in_data)
	{
		purchase_id = Utility.changeIntItem(in_data, "purchase_id");
		product_id = Utility.changeStringItem(in_data, "product_id");
		purchase_type = Utility.changeIntItem(in_data, "purchase_type");
		purchase_name = Utility.changeStringItem(in_data, "purchase_name");
		money = Utility.changeIntItem(in_data, "money");
	}
}
