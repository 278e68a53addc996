// Stand-in for Prime31's GoogleIABManager: the billing events, raised on the engine frame after the request
// (as the plug-in's Android callbacks arrive), from Update of a hidden object made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager instance;
	static Queue<Action> pending = new Queue<Action>();

	static void Post(Action raise)
	{
		if (instance == null)
		{
			pending.Clear();
			instance = new GameObject("GoogleIABManager").AddComponent(typeof(GoogleIABManager)) as GoogleIABManager;
		}
		pending.Enqueue(raise);
	}

	void Update()
	{
		for (int n = pending.Count; n > 0; n--)
			pending.Dequeue()();
	}

	internal static void BillingSupported() { Post(() => billingSupportedEvent?.Invoke()); }

	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Post(() => queryInventorySucceededEvent?.Invoke(purchases, skus));
	}

	internal static void PurchaseFailed(string error) { Post(() => purchaseFailedEvent?.Invoke(error)); }

	internal static void PurchaseSucceeded(string purchaseData, string signature, GooglePurchase purchase)
	{
		Post(() => purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature));
		Post(() => purchaseSucceededEvent?.Invoke(purchase));
	}

	internal static void ConsumeFinished(GooglePurchase purchase, string error)
	{
		if (purchase != null)
			Post(() => consumePurchaseSucceededEvent?.Invoke(purchase));
		else
			Post(() => consumePurchaseFailedEvent?.Invoke(error));
	}
}
