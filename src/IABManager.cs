/*
 * Connects the game's shop to Google Play in-app billing through the GoogleIAB plugin. Awake finds
 * the scene helpers and starts billing with the public key. A billing-supported reply sets the
 * support code and queries inventory for every product id in shopProducts. The inventory reply
 * consumes owned purchases other than "vip", records a "vip" purchase, then waits until
 * CanApplyProductList is called before writing store prices into scene labels. Purchases pass
 * through PurchaseProduct; a success event grants coins or VIP by matching productSKUs slots, and
 * failures show a localised store-unavailable dialog that closes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IABManager : MonoBehaviour
{
	public string IABPublicKey;
	
	/// <summary>
	/// Support code: 0 means no reply yet, 1 means Google reported no billing, and 2 means billing
	/// is supported. IsBillingSupported treats any other value as unsupported.
	/// </summary>
	public int isBillingSuppported;
	/// <summary>
	/// Order matters: the Buy methods use slot 0 for VIP and slots 1 to 3 for coin packs. productId
	/// is the store SKU, and itemType picks the price label in SetupPrice.
	/// </summary>
	public CProduct[] shopProducts;
	/// <summary>
	/// Filled by QueryInventory in the same order as shopProducts. ProcessSuccessfulPurchase reads
	/// slots 0 to 3, so it needs at least four entries.
	/// </summary>
	public string[] productSKUs;
	/// <summary>
	/// Set only by ApplyProductList. PurchaseProduct will not send a purchase request while this is
	/// false.
	/// </summary>
	public bool productListReceived;

	MessageBox mb;
	PlaytomicManager pt;
	GameControl gc;
	PlayerManager playMan;
	ItemManager itemMan;
	
	/// <summary>
	/// Gate polled by GetReadyToApplyProducts. CanApplyProductList sets it, and nothing here clears
	/// it.
	/// </summary>
	bool canApplyList;
	bool hasPurchasedVIP;
	
	public string testString;
	
	/// <summary>
	/// These are static events, so each subscription here must be matched in OnDisable. Otherwise a
	/// disabled object would keep receiving billing callbacks.
	/// </summary>
	public virtual void  OnEnable()
	{
		// Listen to all impoprtant events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	public virtual void  OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// The three failure handlers are coroutines, so these wrappers start them with StartCoroutine
	/// to let their timed dialogs run.
	/// </summary>
	void OnBillingNotSupported( string error )
	{
		StartCoroutine(billingNotSupportedEvent(error));
	}
	
	void OnQueryInventoryFailed( string error )
	{
		StartCoroutine(queryInventoryFailedEvent(error));
	}
	
	void OnPurchaseFailed( string error )
	{
		StartCoroutine(purchaseFailedEvent(error));
	}
	
	/// <summary>
	/// Releases the billing service connection when the app quits.
	/// </summary>
	public virtual void  OnApplicationQuit()
	{
		// Unbind IAB 
		GoogleIAB.unbindService();
	}

	public virtual void Awake()
	{
		canApplyList = false;
		// GameObject.Find matches exact names among active objects only. A missing or inactive
		// object leaves the field null, and later calls on it would fail.
		mb = GameObject.Find("MessageBox").GetComponent(typeof(MessageBox)) as MessageBox;
		pt = GameObject.Find("PlaytomicManager").GetComponent(typeof(PlaytomicManager)) as PlaytomicManager;
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		playMan = GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager)) as PlayerManager;
		itemMan = GameObject.Find("_ItemManager").GetComponent(typeof(ItemManager)) as ItemManager;
		
        // Billing starts with the key set in the inspector. The support answer arrives later
        // through billingSupportedEvent or OnBillingNotSupported.
        if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("IABMANAGER : AWAKE : Calling GoogleIAB.init()");
		
		// START GOOGLE IAB //
		GoogleIAB.init(IABPublicKey);
		
		if(DebugMode.DEBUG) GoogleIAB.enableLogging(true);
		else GoogleIAB.enableLogging(false);
	}
	
	/// <summary>
	/// Each Buy method reads a fixed slot, so shopProducts needs at least four entries for all four
	/// to work.
	/// </summary>
	public virtual void BuyVIP()
	{
		StartCoroutine(PurchaseProduct(shopProducts[0].productId) );
	}
	
	public virtual void  BuyCoinPackOne()
	{
		StartCoroutine(PurchaseProduct(shopProducts[1].productId) );
	}
	
	
	public virtual void BuyCoinPackTwo()
	{
		StartCoroutine(PurchaseProduct(shopProducts[2].productId) );
	}
	
	public virtual void BuyCoinPackThree()
	{
		StartCoroutine(PurchaseProduct(shopProducts[3].productId) );
	}
	
	/// <summary>
	/// Converts the stored support code into a yes/no answer. Only code 2 returns true.
	/// </summary>
	public virtual bool IsBillingSupported()
	{
		bool billingSupported = false;
		switch (isBillingSuppported)
		{
		case 0:
            if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("No reply from google on billing status yet : Not supported");
			billingSupported = false;
			break;
		case 1:
            if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("Reply from Google reports billing : NOT SUPPORTED");
			billingSupported = false;
			break;
		case 2:
            if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("Reply from Google reports billing : SUPPORTED");
			billingSupported = true;
			break;
		default:
            if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("Support Code not recognised : ERROR : Not Supported");
			billingSupported = false;
			break;
		}
		return billingSupported;
	}
	
	public virtual void billingSupportedEvent()
	{
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("billingSupportedEvent");
		// The code must be set to 2 before QueryInventory, because that method does nothing unless
		// IsBillingSupported returns true.
		isBillingSuppported = 2;
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("GoogleIAB : Querying Inventory");
		QueryInventory();
	}
	
	public virtual void QueryInventory()
	{
		if(IsBillingSupported())
		{
            if (DebugMode.DEBUG) UnityEngine.Debug.Log("Requesting Product Data");
			// Get Bundle Names for Query
			if( productSKUs == null || productSKUs.Length != shopProducts.Length)
			{
				productSKUs = new string[shopProducts.Length];
			}
			for (int i = 0; i < shopProducts.Length; i++)
			{
				if(DebugMode.DEBUG)UnityEngine.Debug.Log("Registering SKU : " + shopProducts[i].productId);
				productSKUs[i] = shopProducts[i].productId;
			}
			GoogleIAB.queryInventory(productSKUs);
		}
	}
	
	public virtual IEnumerator billingNotSupportedEvent( string error )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("billingNotSupportedEvent: " + error);
		isBillingSuppported = 1;
		mb.ShowDialog(Language.Get("AppStoreUnavailable","Shop"), true, true);
		yield return new WaitForSeconds(1.0f);
		mb.Dismiss();
	}
	
	
	/// <summary>
	/// purchases lists items the account still owns. Coin packs are consumed here so they can be
	/// bought again, while VIP is kept and only flagged.
	/// </summary>
	public virtual void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		if(DebugMode.DEBUG) UnityEngine.Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		if(DebugMode.DEBUG) Prime31.Utils.logObject( purchases );
		if(DebugMode.DEBUG) Prime31.Utils.logObject( skus );
		
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("PURCHASES : " + purchases.Count);
		if(purchases.Count > 0)
		{
			GooglePurchase p;
			foreach(GooglePurchase purchase in purchases)
			{
				p = purchase;
				
				if(DebugMode.DEBUG)
				{
					UnityEngine.Debug.Log("PURCHASE ID : " + p.productId);
				}
				
				// This compares against the literal "vip", not against shopProducts[0].productId.
				if(p.productId == "vip")
				{
					hasPurchasedVIP = true;
                }
				else
                {
					GoogleIAB.consumeProduct(p.productId);
                }
			}
		}
		
		// Prices are not applied now. The SKU list is held until CanApplyProductList opens the
		// gate.
		StartCoroutine(GetReadyToApplyProducts(skus));
	}
	
	public virtual bool HasPurchasedVIP()
	{
		return hasPurchasedVIP;
    }
	
	/// <summary>
	/// Checks the gate once per frame. If CanApplyProductList is never called, prices are never
	/// set, productListReceived stays false and every purchase is refused.
	/// </summary>
	public virtual IEnumerator GetReadyToApplyProducts(List<GoogleSkuInfo> _skus)
	{
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("IAB: Waiting for authorisation to apply product list");
		while(!canApplyList)
		{
			yield return null;
		}
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("IAB: Authorization received - applying product list!");
		ApplyProductList(_skus);
	}	
	
	/// <summary>
	/// Every catalogue entry is checked against every returned SKU. Entries with no match keep
	/// their existing label. productListReceived becomes true even when _skus is empty.
	/// </summary>
	public virtual void ApplyProductList(List<GoogleSkuInfo> _skus)
	{
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("Product List Received - Setting up prices");
		// Loop through product catalog
		for(int i = 0; i < shopProducts.Length; i++)
		{
			// For each product in product catalog, loop through each product retrieved from Google's Market
			foreach(GoogleSkuInfo s in _skus)
			{
				// Do we have a match between my store catalog and the retrieved product
				if(s.productId == shopProducts[i].productId)
				{
					if(DebugMode.DEBUG) UnityEngine.Debug.Log("Not using currency code - too long for field.");
					SetupPrice(shopProducts[i].itemType, s.price );
				}
			}
		}
		
		productListReceived = true;
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("PRODUCT LIST RECEIVED @ " + Time.timeSinceLevelLoad);
	}
	
    public virtual void SetupPrice(int _itemType, string _itemPrice)
    {
		// The item type becomes the object name. For example, itemType 3 gives "3Parent".
		string itemQuery = string.Empty + _itemType + "Parent";
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("SEARCING FOR: " + itemQuery);
		
		GameObject item = GameObject.Find(itemQuery);
		
		if(item != null)
		{
			if(DebugMode.DEBUG) UnityEngine.Debug.Log("FOUND: " + itemQuery);
			// Every exSpriteFont child named "RealMoneyPrice" receives the price, so several
			// labels under one parent all update.
			Component[] spriteFonts = item.GetComponentsInChildren(typeof(exSpriteFont));
			int i = 0;
			int j = spriteFonts.Length;
			for( ; i < j; i++)
			{
				if(spriteFonts[i].gameObject.name == "RealMoneyPrice")
				{
					if(DebugMode.DEBUG) UnityEngine.Debug.Log("Setting Price: " + _itemPrice);
					(spriteFonts[i] as exSpriteFont).text = _itemPrice;
				}
			}
		}
		else
        {
			if(DebugMode.DEBUG) UnityEngine.Debug.Log("COIN SHOP ITEM NOT FOUND - UNABLE TO UPDATE PRICE -> SHOULD WE DISABLE THE COIN MENU PART SOMEHOW?");
        }
		// NOADS = 50
		if(_itemType == (int)EItem.VIP)
        {
			// The VIP price is also written to the RealMoneyPrice labels under NoAdsPromptBase, if
			// that object is active.
			if(DebugMode.DEBUG) UnityEngine.Debug.Log("VIP Item - Setting Price to NoadsPromptBase");
			item = GameObject.Find("NoAdsPromptBase");
			if(item != null)
			{
				Component[] spriteFonts = item.GetComponentsInChildren(typeof(exSpriteFont));
				int i = 0;
				int j = spriteFonts.Length;
				for( ; i < j; i++)
				{
					if(spriteFonts[i].gameObject.name == "RealMoneyPrice")
					{
						if(DebugMode.DEBUG) UnityEngine.Debug.Log("Noads - Setting Price: " + _itemPrice);
						(spriteFonts[i] as exSpriteFont).text = _itemPrice;
					}
				}
			}
        }
    }
	
	public virtual IEnumerator queryInventoryFailedEvent( string error )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("queryInventoryFailedEvent: " + error);
		mb.ShowDialog(Language.Get("AppStoreUnavailable","Shop"), true, true);
		yield return new WaitForSeconds(1.0f);
		mb.Dismiss();
	}
	
	public virtual void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		
		// This only decodes the purchase JSON and logs its productId. Nothing is granted here;
		// rewards come from purchaseSucceededEvent.
		Hashtable ht = (Hashtable)JSON.JsonDecode(purchaseData);
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("HT Count : " + ht.Count);
		string productStr = ht["productId"] as string;
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("FOUND PRODUCT : " + productStr);
	}
	
	public virtual void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("purchaseSucceededEvent: " + purchase );
		if(DebugMode.DEBUG) UnityEngine.Debug.Log("product purchased : " + purchase.ToString());
		StartCoroutine(ProcessSuccessfulPurchase(purchase.productId));
	}
	
	/// <summary>
	/// Each check below is a separate if, so one id is tested against all four slots. Coin counts
	/// come from string values read through pt.GetValue, and int.Parse throws on text that is not a
	/// number.
	/// </summary>
	public virtual IEnumerator ProcessSuccessfulPurchase(string _productId)
    {
		mb.ShowDialog(Language.Get("PurchaseSuccessful","Shop"), true, true);
		
		int coinsGiven = 0;
		if(_productId == productSKUs[1])
		{
			coinsGiven = int.Parse(pt.GetValue("MrFrogCoinPackage1NumCoins"));
            if (DebugMode.DEBUG)UnityEngine.Debug.Log("Product Verified, Applying: " + coinsGiven + " Coins");
			playMan.AddNumCoins(coinsGiven);
			gc.IAPSuccess(1);
			// The coin pack is consumed after the coins are added, so the same SKU can be bought
			// again.
			GoogleIAB.consumeProduct(_productId);
		}
		
		if(_productId == productSKUs[2])
		{
			coinsGiven = int.Parse(pt.GetValue("MrFrogCoinPackage2NumCoins"));
			if(DebugMode.DEBUG) UnityEngine.Debug.Log("Product Verified, Applying: " + coinsGiven + " Coins");
			playMan.AddNumCoins(coinsGiven);
			gc.IAPSuccess(2);
			GoogleIAB.consumeProduct(_productId);
		}
		
		if(_productId == productSKUs[3])
		{
			coinsGiven = int.Parse(pt.GetValue("MrFrogCoinPackage3NumCoins"));
			if(DebugMode.DEBUG) UnityEngine.Debug.Log("Product Verified, Applying: " + coinsGiven + " Coins");
			playMan.AddNumCoins(coinsGiven);
			gc.IAPSuccess(3);
			GoogleIAB.consumeProduct(_productId);
		}
		if(_productId == productSKUs[0])
		{
	       if(DebugMode.DEBUG) UnityEngine.Debug.Log("Product Verified, Applying : VIP" );
		   // VIP is not consumed, so later inventory queries keep reporting it and set
		   // hasPurchasedVIP.
		   itemMan.EnableVIPStatus();
		}
		
		// FIRST PPURCHASE REWARD
		if(PlayerPrefs.GetInt("MrFrog_FirstPurchase", 0) == 0)
			DoFirstPurchaseReward();
		
		// Writes the first-purchase flag to storage before the dialog wait.
		PlayerPrefs.Save();
		yield return new WaitForSeconds(1.5f);
		mb.Dismiss();
	}
	
	/// <summary>
	/// Both refusal paths show the same text but with different dialog arguments and delays. An
	/// accepted request returns at once, and its result arrives later through the purchase events.
	/// </summary>
	public virtual IEnumerator PurchaseProduct(string _productSKU)
    {
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("Sending Purchase Request to Google: " + _productSKU);
        if (IsBillingSupported())
        {
            if (!productListReceived)
            {
                mb.ShowDialog(Language.Get("AppStoreUnavailable", "Shop"), true, true);
                yield return new WaitForSeconds(1.0f);
                mb.Dismiss();
            }
            else
            {
                GoogleIAB.purchaseProduct(_productSKU);
            }
        }
        else
        {
            mb.ShowDialog(Language.Get("AppStoreUnavailable", "Shop"), true, false);
            yield return new WaitForSeconds(1.5f);
            mb.Dismiss();
        }
    }
	
	public virtual IEnumerator purchaseFailedEvent( string error )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("purchaseFailedEvent: " + error);
		mb.ShowDialog(Language.Get("AppStoreUnavailable","Shop"), true, true);
		// This dialog stays up for ten seconds, longer than the other failure dialogs.
		yield return new WaitForSeconds(10.0f);
		mb.Dismiss();
	}
	
	/// <summary>
	/// Consume results are only logged; crediting has already happened in
	/// ProcessSuccessfulPurchase.
	/// </summary>
	public virtual void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	
	
	public virtual void consumePurchaseFailedEvent( string error )
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	
	public virtual void DoFirstPurchaseReward()
	{

		// The flag is set before the reward is given, and ProcessSuccessfulPurchase checks it, so
		// the bonus is given once per saved PlayerPrefs.
		PlayerPrefs.SetInt("MrFrog_FirstPurchase", 1);
		
		playMan.AddItem(EItem.EncoreNinePack, EItemCategory.Item);
		playMan.ApplyItems();
	
        if (DebugMode.DEBUG)UnityEngine.Debug.LogWarning("First Purchase Success!");
	}
	
	/// <summary>
	/// Called from other code once the shop can take prices; it releases GetReadyToApplyProducts.
	/// </summary>
	public virtual void CanApplyProductList()
	{
        if (DebugMode.DEBUG)UnityEngine.Debug.Log("CAN APPLY PRODUCT LIST = TRUE");
		canApplyList = true;
	}
}
