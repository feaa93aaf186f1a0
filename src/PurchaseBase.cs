/*
 * A store that the shop's purchases go through: whether it takes purchases, the purchases of the
 * shop's products it still holds unconsumed (with their receipts), a purchase, and the consuming
 * of a bought product once the server has its receipt.
 */
using System;
using UnityEngine;

public abstract class PurchaseBase : MonoBehaviour
{
	public abstract void InitPurchase(Action<bool> in_end);

	/// <summary>
	/// Fills in the receipt of each product that was bought and not consumed, then calls in_end.
	/// </summary>
	public abstract void CheckItemConsumed(ProductInfo[] in_products, Action<ProductInfo[]> in_end, Action<string> in_failed);

	/// <summary>
	/// in_start when the store takes the purchase, then in_success with the receipt and its
	/// signature, or in_failed with the store's error.
	/// </summary>
	public abstract void PurchaseItem(ProductInfo in_product, Action in_start, Action<ProductInfo, string, string> in_success, Action<ProductInfo, string> in_failed);

	public abstract void ConsumeItem(ProductInfo in_product, Action in_success, Action<string> in_failed);
}
