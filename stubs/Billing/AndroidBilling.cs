// Stand-in for the device's in-app billing service (the Android store): no store is reached. The
// service is there, it holds no purchase of this user and every purchase comes back unpaid.
using System;
using UnityEngine;

public static class AndroidBilling
{
	public static bool IsBillingSupported()
	{
		return true;
	}

	/// <summary>
	/// The unconsumed purchase of productId, with its receipt and signature: none.
	/// </summary>
	public static bool GetPurchase(string productId, out string receipt, out string signature)
	{
		receipt = string.Empty;
		signature = string.Empty;
		return false;
	}

	/// <summary>
	/// Asks the store for payment: it answers unpaid.
	/// </summary>
	public static void Purchase(string productId, string payload, Action<string, string> paid, Action<string> unpaid)
	{
		Debug.Log("AndroidBilling: " + productId + " unpaid (no store)");
		unpaid("unpaid");
	}

	public static bool Consume(string productId)
	{
		return false;
	}
}
