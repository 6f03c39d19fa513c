// Stand-in for the Android in-app billing service: it writes each request to the device log and answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BillingStore
{
	/// <summary>
	/// Products this user has paid for. Empty, so every answer is unpaid; only a test's own call adds to it.
	/// </summary>
	public static readonly HashSet<string> PaidProducts = new HashSet<string>();

	public static bool Connect(string base64EncodedPublicKey)
	{
		return !string.IsNullOrEmpty(base64EncodedPublicKey);
	}

	public static void Purchase(string productId, Action<bool> onComplete)
	{
		bool isPaid = PaidProducts.Contains(productId);
		StandIn.Device("Store purchase " + productId + ": " + (isPaid ? "paid" : "not paid"));
		onComplete(isPaid);
	}

	public static bool IsOwned(string productId)
	{
		return PaidProducts.Contains(productId);
	}
}
