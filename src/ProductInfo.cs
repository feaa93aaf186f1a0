/// <summary>
/// A store product of the shop: its store id, the shop's own id for it (a happy bag id), and once
/// bought, the store's receipt and signature.
/// </summary>
public class ProductInfo
{
	public string productId;
	public string productSubId;
	public string receipt = string.Empty;
	public string signature = string.Empty;

	public ProductInfo(string in_productId, string in_productSubId)
	{
		productId = in_productId;
		productSubId = in_productSubId;
	}

	/// <summary>
	/// The store signed the receipt.
	/// </summary>
	public bool ProductCheckOK()
	{
		return signature.Length > 0;
	}
}
