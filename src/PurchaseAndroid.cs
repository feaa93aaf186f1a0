/*
 * The Android store of the shop's purchases, on the device's billing service.
 */
using System;

public class PurchaseAndroid : PurchaseBase
{
	public override void InitPurchase(Action<bool> in_end)
	{
		// Reports only whether the device's billing service is supported; nothing else is set up
		// here.
		in_end(AndroidBilling.IsBillingSupported());
	}

	public override void CheckItemConsumed(ProductInfo[] in_products, Action<ProductInfo[]> in_end, Action<string> in_failed)
	{
		foreach (ProductInfo product in in_products)
		{
			// Writes the receipt and signature into each product in place, so in_end receives the
			// same array; in_failed is never called.
			AndroidBilling.GetPurchase(product.productId, out product.receipt, out product.signature);
		}
		in_end(in_products);
	}

	public override void PurchaseItem(ProductInfo in_product, Action in_start, Action<ProductInfo, string, string> in_success, Action<ProductInfo, string> in_failed)
	{
		in_start();
		AndroidBilling.Purchase(in_product.productId, in_product.productSubId,
			(receipt, signature) =>
			{
				// Storing the signature on the product lets ProductCheckOK pass once it is
				// non-empty.
				in_product.receipt = receipt;
				in_product.signature = signature;
				in_success(in_product, receipt, signature);
			},
			error => in_failed(in_product, error));
	}

	public override void ConsumeItem(ProductInfo in_product, Action in_success, Action<string> in_failed)
	{
		// Consume's boolean result picks the callback, and a null callback is simply skipped.
		if (AndroidBilling.Consume(in_product.productId))
		{
			if (in_success != null) in_success();
		}
		else if (in_failed != null)
		{
			in_failed("not consumed " + in_product.productId);
		}
	}
}
