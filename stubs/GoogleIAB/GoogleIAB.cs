// Stand-in for Prime31's Google In-App Billing (v3) plug-in for Android (GoogleIAB): a store that answers unpaid.
// Billing is reported supported, nothing is owned, and every purchase request ends in purchaseFailedEvent.
// TEST-ONLY hook: GoogleIAB.testOnlyPurchasesSucceed = true makes purchase requests succeed (the product is then owned
// until consumed), so that tests can follow the path after a purchase. Neither the game nor the host sets it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	public static bool testOnlyPurchasesSucceed;

	static List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init: store stand-in, billing supported, nothing paid");
		GoogleIABManager.BillingSupported();
	}

	public static void enableLogging(bool shouldEnable)
	{
		Debug.Log("GoogleIAB.enableLogging(" + shouldEnable + ")");
	}

	public static void queryInventory(string[] skus)
	{
		// No sku details are served: the store stand-in has no prices.
		Debug.Log("GoogleIAB.queryInventory(" + string.Join(", ", skus) + "): " + owned.Count + " owned");
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct(" + sku + ")");
		if (!testOnlyPurchasesSucceed)
			GoogleIABManager.PurchaseFailed("Unable to buy item: no payment made (store stand-in)");
		else if (owned.Exists(p => p.productId == sku))
			GoogleIABManager.PurchaseFailed("Unable to buy item: item already owned");
		else
		{
			GooglePurchase purchase = new GooglePurchase { productId = sku };
			owned.Add(purchase);
			GoogleIABManager.PurchaseSucceeded("{\"productId\":\"" + sku + "\"}", "", purchase);
		}
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct(" + sku + ")");
		GooglePurchase purchase = owned.Find(p => p.productId == sku);
		owned.Remove(purchase);
		GoogleIABManager.ConsumeFinished(purchase, "Unable to consume " + sku + ": not owned");
	}

	public static void unbindService()
	{
		Debug.Log("GoogleIAB.unbindService");
	}
}
