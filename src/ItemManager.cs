using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class ItemManager : MonoBehaviour {
	public Item[] items;
	public bool saveRequired = false;
	public bool displayItems = false;
	public float widthPercent = 0.8f;
	public float heightPercent = 0.8f;
	public float startYPercent = 0.4f;
	public float startXPercent;
	public float guiHeightPercent = 0.1f;
	public float subGUIWidth = 0.6f;
	PlayerManager player;
	GameControl gc;
	public FrogAnimation frogAnim;
	public IABManager IAB;
	public bool clothingInitialised = false;
	public bool utilitiesInitialised = false;
	public bool coinsInitialised = false;
	public exAtlas graphicsAtlas;
	ObjectivesManager om;
	AudioManager am;
	PlaytomicManager pt;
	ProfileManager pm;
	LanguageControl lc;
	public int charsPerLineForDescription = 15;
	public int charsPerLineForDescriptionCharacters = 9;
	public int BannerOneAtlasIndex = 0;
	public int BannerTwoAtlasIndex = 0;
	public PurchaseNotification purchaseMessage;
	public BadgeManager bm;

	public int[] tongueSegmentCosts;

	
	
	// INIT
	IEnumerator Start() {
		if (DebugMode.DEBUG)
			Debug.Log("ITEM MANAGER: START");
		pm = GameObject.Find("ProfileManager").GetComponent(typeof(ProfileManager)) as ProfileManager;
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		frogAnim = GameObject.Find("FROG_animation").GetComponent(typeof(FrogAnimation)) as FrogAnimation;
		player = GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager)) as PlayerManager;
		IAB = GameObject.Find("IABManager").GetComponent(typeof(IABManager)) as IABManager;
		om = GameObject.Find("_ObjectivesManager").GetComponent(typeof(ObjectivesManager)) as ObjectivesManager;
		am = GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager)) as AudioManager;
		pt = GameObject.Find("PlaytomicManager").GetComponent(typeof(PlaytomicManager)) as PlaytomicManager;
		bm = GameObject.Find("BadgeManager").GetComponent(typeof(BadgeManager)) as BadgeManager;
		lc = GameObject.Find("LanguageControl").GetComponent(typeof(LanguageControl)) as LanguageControl;
		
		ValidateItems();
		LoadItems();
		PopulateClothing(EItemCategory.Hat);
		PopulateClothing(EItemCategory.Face);
		PopulateClothing(EItemCategory.Body);
		PopulateUtilities(EItemCategory.Item);
		PopulateCoins(EItemCategory.Coins);
		// player.PreStart runs after items are loaded and lists filled, but before the wait for
		// remote prices.
		player.PreStart();

		//now wait for playtomic var load or we wont know our current pricing
		float safety = 6;
		// Waits at most about 6 seconds of frame time for the remote game variables, so prices can
		// come from them. If the load never finishes, the shop still initialises with whatever
		// pt.GetValue returns at that point.
		while (!pt.finishedGameVarsLoading) {
			safety -= Time.deltaTime;
			if (safety >= 0) {
				yield return null;
			}else{
				if (DebugMode.DEBUG)
					Debug.LogWarning("Playtomic var loading taking too long, not waiting any more to init shop items");
				break;
			}
		}

		// These three coroutines run side by side, one item per frame each. They must start only
		// after the wait above because each one reads remote prices while it fills its panel.
		StartCoroutine(InitShopItems());
		StartCoroutine(InitUtilityItems());
		StartCoroutine(InitCoinItems());

		// For a player who already owns DoubleCoins, the VIP row is removed from the coin list
		// after a 7 second delay. The delay gives the list time to be built first.
		if (player.ItemCount(EItem.DoubleCoins) > 0)
			StartCoroutine_Auto(RemoveAdsFromCoinsList(7));

		((VIPBadge) GameObject.Find("VIPBadge").GetComponent(typeof(VIPBadge))).Init();
		UpdateUpgradeBarPrices();
	}


	/// <summary>
	/// Refreshes the base prices of every bar tagged UpgradeBar in the scene. Start calls it last,
	/// after the remote price wait.
	/// </summary>
	public void UpdateUpgradeBarPrices(){
		int i = 0;
		GameObject[] bars = GameObject.FindGameObjectsWithTag("UpgradeBar");
		while(i < bars.Length){
			UpgradeBar currentUpgradeBar = bars[i].GetComponent("UpgradeBar") as UpgradeBar;
			currentUpgradeBar.UpdateBasePrices();
			i++;
		}
	}
	
	// POPULATION
	public void PopulateClothing(EItemCategory _cat) {
		// Only items marked available are listed. Hat, face and body are each filled in a separate
		// call after the shop mode is set.
		bool intAvailableCheck = true;//checks just in case of tampering later
		GameObject _inputObj = GameObject.Find("_ShopInputListener");
		_inputObj.SendMessage("SetShopMode",EMenuMode.Clothing);
		foreach (Item intCurrentItem in items) {
			if ((ValidClothingCategory(intCurrentItem.category)) && (intCurrentItem.category == _cat && intCurrentItem.available == intAvailableCheck)) {
				_inputObj.SendMessage("AddShopItem",UnityBuiltins.parseInt((int)intCurrentItem.type));
			}
		}
	}
	
	public void PopulateUtilities(EItemCategory _cat) {
		bool intAvailableCheck = true;//checks just in case of tampering later
		GameObject _inputObj = GameObject.Find("_ShopInputListener");
		_inputObj.SendMessage("SetShopMode",EMenuMode.Utilities);
		foreach (Item intCurrentItem in items) {
			// Items with an upgrade bar are listed first. A second pass then adds the rest, so the
			// final order depends on these two loops and not on the order of the items array.
			if (intCurrentItem.category == _cat && intCurrentItem.available == intAvailableCheck && intCurrentItem.subCategory == ESubCategory.HasUpgradeBar) {
				_inputObj.SendMessage("AddShopItem",UnityBuiltins.parseInt((int)intCurrentItem.type));
			}
		}
		foreach (Item intCurrentItem in items) {
			if (intCurrentItem.category == _cat && intCurrentItem.available == intAvailableCheck && intCurrentItem.subCategory != ESubCategory.HasUpgradeBar) {
				_inputObj.SendMessage("AddShopItem",UnityBuiltins.parseInt((int)intCurrentItem.type));
			}
		}
	}
	
	public void PopulateCoins(EItemCategory _cat) {
		bool intAvailableCheck = true;//checks just in case of tampering later
		GameObject _inputObj = GameObject.Find("_ShopInputListener");
		
		// Add VIP here to ensure it appears at the top of the shop list
		if (player.ItemCount(EItem.DoubleCoins) == 0) {
			_inputObj.SendMessage("SetShopMode",EMenuMode.VIP);
			_inputObj.SendMessage("AddShopItem",UnityBuiltins.parseInt((int)EItem.VIP));
		}
		
		_inputObj.SendMessage("SetShopMode",EMenuMode.Coins);
		foreach (Item intCurrentItem in items) {
			if (intCurrentItem.category == _cat && intCurrentItem.available == intAvailableCheck && intCurrentItem.type != EItem.VIP) {
				_inputObj.SendMessage("AddShopItem",UnityBuiltins.parseInt((int)intCurrentItem.type));
			}
		}
		// Four spacers are added after the coin packs, one for each index 0 to 3.
		_inputObj.SendMessage("AddShopSpacer",0);
		_inputObj.SendMessage("AddShopSpacer",1);
		_inputObj.SendMessage("AddShopSpacer",2);
		_inputObj.SendMessage("AddShopSpacer",3);
	}
	
	// helper function
	public bool ValidClothingCategory(EItemCategory _item) {
		return _item != EItemCategory.Item && _item != EItemCategory.Coins;
	}
	
	public IEnumerator InitShopItems() {
		bool intAvailableCheck = true;//checks just in case of tampering later
		if (DebugMode.DEBUG)
			Debug.Log("INIT SHOP ITEMS");
		
		// Initialise our shop panel items
		int intL = 0;
		Item[] intValidItems = items;
		int intNumValidItems = intValidItems.Length;
		while (intL < intNumValidItems) {
			// Every available clothing entry needs a scene object named with its numeric type plus
			// "Parent". The listener creates these objects from the same AddShopItem ids.
			if ((ValidClothingCategory(intValidItems[intL].category)) && intValidItems[intL].available == intAvailableCheck) {
				// Items in shop panel are created in correct order (defined in _ShopInputListener). Order is now E1, E2, E3, E4, e5...
				GameObject currentShopItem = GameObject.Find(((UnityBuiltins.parseInt((int)intValidItems[intL].type)).ToString()) + "Parent");
				ShopItemControl itemControl = currentShopItem.GetComponent(typeof(ShopItemControl)) as ShopItemControl;
				if ((player.HasItem(intValidItems[intL].type) == intAvailableCheck)) {
					if ((player.IsItemEquipped(intValidItems[intL].type) == intAvailableCheck)) {
						itemControl.SetItemEquipped();
					}else{
						itemControl.EnableEquipButton();
					}
				}else{
					itemControl.EnableBuyButton();
				}
				
				// Hide the coin icon for items the player owns
				Component[] shopItems = currentShopItem.GetComponentsInChildren(typeof(exSprite));
				foreach (exSprite intCurrentShopItem in shopItems) {
					// The coin icon is hidden by scaling it to zero on both axes once the player
					// owns at least one of the item.
					if (intCurrentShopItem.gameObject.name == "CoinImage" && player.ItemCount(intValidItems[intL].type) > 0) {
						Vector2 intCurrentScale = intCurrentShopItem.scale;
						intCurrentScale.x = 0;
						intCurrentShopItem.scale = intCurrentScale;
						Vector2 intCurrentYScale = intCurrentShopItem.scale;
						intCurrentYScale.y = 0;
						intCurrentShopItem.scale = intCurrentYScale;
					}
				}
				
				// Set the name / desc or play coin text in shop panel
				shopItems = currentShopItem.GetComponentsInChildren(typeof(TextMesh));
				foreach (TextMesh intCurrentShopItem in shopItems) {	
					if (intCurrentShopItem.gameObject.name == "Name") {
						intCurrentShopItem.text = Language.Get(intValidItems[intL].name + "_N");//translate name, appending "_N" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == true) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					
					if (intCurrentShopItem.gameObject.name == "Description") {
						intCurrentShopItem.text = GetFormattedText(Language.Get(intValidItems[intL].name + "_D"),charsPerLineForDescription);//translate description, appending "_D" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == false) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					
					if (intCurrentShopItem.gameObject.name == "Description_Chinese") {
						intCurrentShopItem.text = GetFormattedTextCharacters(Language.Get(intValidItems[intL].name + "_D"),charsPerLineForDescriptionCharacters);//translate description, appending "_D" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == true) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
				}
				
				// Set price and name
				shopItems = currentShopItem.GetComponentsInChildren(typeof(exSpriteFont));
				foreach (exSpriteFont intCurrentShopItem in shopItems) {
					if (intCurrentShopItem.gameObject.name == "Name") {
						intCurrentShopItem.text = Language.Get(intValidItems[intL].name + "_N");//translate name, appending "_N" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == false) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					
					if (intCurrentShopItem.gameObject.name == "Price") {
						// dynamic hat pricing
						intValidItems[intL].cost = UnityBuiltins.parseInt(pt.GetValue(intValidItems[intL].dynamicPriceKey));
						intCurrentShopItem.text = String.Empty + intValidItems[intL].cost;
						// When the player holds maxAmount of this item, "OWNED" replaces the price
						// text. The cost field still keeps the remote value.
						if (player.ItemCount(intValidItems[intL].type) == intValidItems[intL].maxAmount) {
							intCurrentShopItem.text = "OWNED";
						}
					}
					// init the status item to be empty
					if (intCurrentShopItem.gameObject.name == "Status")
						intCurrentShopItem.text = String.Empty;
				}
				
				shopItems = currentShopItem.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer intCurrentShopItem in shopItems) {
					if (intCurrentShopItem.gameObject.name == "Icon")
						intCurrentShopItem.gameObject.renderer.material.mainTexture = intValidItems[intL].icon;
				}
			}
			yield return null;
			intL++;
		}
		
		if (DebugMode.DEBUG)
			Debug.Log("CLOTHINGMENU Initialise Finished");
		clothingInitialised = true;
	}
	
	// INITILASE SHOP PANEL
	public IEnumerator InitUtilityItems() {
		bool intAvailableCheck = true;//checks just in case of tampering later
		GameObject[] bars = GameObject.FindGameObjectsWithTag("UpgradeBar");
		if (DebugMode.DEBUG)
			Debug.Log("INIT Utility ITEMS");
		
		// Initialise our shop panel items
		int intL = 0;
		Item[] intValidItems = items;
		int intNumValidItems = intValidItems.Length;
		while (intL < intNumValidItems) {
			if (intValidItems[intL].category == EItemCategory.Item && intValidItems[intL].available == intAvailableCheck) {
				// Items in shop panel are defined in correct order (defined in _16_UtilityMenuInputListener). Order is now U1, U2, U3, U4, U5...
				GameObject currentShopItem = GameObject.Find(((UnityBuiltins.parseInt((int)intValidItems[intL].type)).ToString()) + "Parent");
				ShopItemControl itemControl = currentShopItem.GetComponent(typeof(ShopItemControl)) as ShopItemControl;
				itemControl.EnableBuyButton();
				itemControl.SetIsItem(true);
				
				// Set the name / desc or play coin text in shop panel
				Component[] shopItems = currentShopItem.GetComponentsInChildren(typeof(TextMesh));
				foreach (TextMesh intCurrentShopItem in shopItems) {	

					if (intCurrentShopItem.gameObject.name == "Description") {
						intCurrentShopItem.text = GetFormattedText(Language.Get(intValidItems[intL].name + "_D"),charsPerLineForDescription);//translate description, appending "_D" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == false) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					
					if (intCurrentShopItem.gameObject.name == "Description_Chinese") {
						intCurrentShopItem.text = GetFormattedTextCharacters(Language.Get(intValidItems[intL].name + "_D"),charsPerLineForDescriptionCharacters);//translate description, appending "_D" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == true) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					
					if (intCurrentShopItem.gameObject.name == "Name") {
						intCurrentShopItem.text = Language.Get(intValidItems[intL].name + "_N");//translate name, appending "_N" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == true) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
				}
				
				// Set price and name
				shopItems = currentShopItem.GetComponentsInChildren(typeof(exSpriteFont));
				UpgradeBar upgradeBar = null;
				if (intValidItems[intL].subCategory == ESubCategory.HasUpgradeBar) {
					//need to look up which upgrade bar is the match
					foreach (GameObject currentBarObject in bars) {
						UpgradeBar intSelectedBar = currentBarObject.GetComponent("UpgradeBar") as UpgradeBar;
						if(intSelectedBar.itemType == intValidItems[intL].type){
							upgradeBar = intSelectedBar;
						}
					}
				}
				foreach (exSpriteFont intCurrentShopItem in shopItems) {
					if (intCurrentShopItem.gameObject.name == "Price") {

						// dynamic utility pricing

						intValidItems[intL].cost = UnityBuiltins.parseInt(pt.GetValue(intValidItems[intL].dynamicPriceKey));
						intCurrentShopItem.text = String.Empty + intValidItems[intL].cost;
						if (upgradeBar != null) {
							// At max level the cost is left at the remote value and only "MAX" is
							// shown. Buy then refuses the purchase through PlayerHasMaxAmount.
							if (player.ItemCount(intValidItems[intL].type) == intValidItems[intL].maxAmount) {
								intCurrentShopItem.text = "MAX";
							} else {
								intCurrentShopItem.text = String.Empty + upgradeBar.GetCurrentPrice();
								intValidItems[intL].cost = upgradeBar.GetCurrentPrice();//sets the cost for the purchase function
							}
						}

					}
					if (intCurrentShopItem.gameObject.name == "Name") {
						intCurrentShopItem.text = Language.Get(intValidItems[intL].name + "_N");//translate name, appending "_N" to the name (used to reference row in CSV spreadsheet)
						// check if we are using a character based language
						if (lc.UsingCharacterBasedLanguage() == false) 
							intCurrentShopItem.GetComponent<Renderer>().enabled = true;
						else
							intCurrentShopItem.GetComponent<Renderer>().enabled = false;
					}
					// init the status item to be empty
					if (intCurrentShopItem.gameObject.name == "Status")
						intCurrentShopItem.text = String.Empty;
				}
				
				shopItems = currentShopItem.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer intCurrentShopItem in shopItems) {
					if (intCurrentShopItem.gameObject.name == "Icon")
						intCurrentShopItem.gameObject.renderer.material.mainTexture = intValidItems[intL].icon;
				}
			}
			yield return null;
			// Each item takes one frame. A full pass therefore takes as many frames as there are
			// items, including the ones that are skipped.
			intL++;
		}
		// The flag is set before SetupUpgradeBars runs, so that setup sees the utility list as
		// initialised.
		utilitiesInitialised = true;
		((UtilitiesMenuControl) GameObject.Find("_16_UtilitiesMenuBase")
		 .GetComponent(typeof(UtilitiesMenuControl))).SetupUpgradeBars();
		if (DebugMode.DEBUG)
			Debug.Log("UTILIITYMENU Initialise Finished");
	}
	
	public IEnumerator InitCoinItems() {
		bool intAvailableCheck = true;//checks just in case of tampering later
		GameObject[] bars = GameObject.FindGameObjectsWithTag("UpgradeBar");
		if (DebugMode.DEBUG)
			Debug.Log("INIT Utility ITEMS");
		
		// Initialise our shop panel items
		int intL = 0;
		Item[] intValidItems = items;
		int intNumValidItems = intValidItems.Length;
		while (intL < intNumValidItems) {
			if (intValidItems[intL].category == EItemCategory.Coins && intValidItems[intL].available == intAvailableCheck && intValidItems[intL].type != EItem.VIP) {
				// Items in shop panel are defined in correct order (defined in _16_UtilityMenuInputListener). Order is now U1, U2, U3, U4, U5...
				GameObject currentShopItem = GameObject.Find(((UnityBuiltins.parseInt((int)intValidItems[intL].type)).ToString()) + "Parent");
				ShopItemControl itemControl = currentShopItem.GetComponent(typeof(ShopItemControl)) as ShopItemControl;
				itemControl.EnableBuyButton();
				itemControl.SetIsItem(true);
				
				Component[] shopItems = currentShopItem.GetComponentsInChildren(typeof(exSprite));
				foreach (exSprite intCurrentShopItem in shopItems) {
					//special stuff for the sale badge on theses items
					if(intCurrentShopItem.gameObject.name == "SaleImage"){
						// A sale badge is shown only when the remote value is exactly "Yes". Pack
						// four has no sale key, so its badge is always hidden.
						if(intValidItems[intL].type == EItem.BuyCoinPackOne && pt.GetValue("MrFrogCoinPackage1Sale") =="Yes"){
							intCurrentShopItem.renderer.enabled  = true;
						}else if(intValidItems[intL].type == EItem.BuyCoinPackTwo && pt.GetValue("MrFrogCoinPackage2Sale") =="Yes"){
							intCurrentShopItem.renderer.enabled  = true;
						}else if(intValidItems[intL].type == EItem.BuyCoinPackThree && pt.GetValue("MrFrogCoinPackage3Sale") =="Yes"){
							intCurrentShopItem.renderer.enabled  = true;
						}else{
							intCurrentShopItem.renderer.enabled  = false;
						}
					}
				}
				
				// Set the desc text in shop panel
				shopItems = currentShopItem.GetComponentsInChildren(typeof(TextMesh));
				foreach (TextMesh intCurrentShopItem in shopItems) {	
					if (intCurrentShopItem.gameObject.name == "Description") {

						intCurrentShopItem.text = GetFormattedText(intValidItems[intL].description,charsPerLineForDescription);
					}
				}
				
				// Set price and name
				shopItems = currentShopItem.GetComponentsInChildren(typeof(exSpriteFont));
				UpgradeBar upgradeBar = null;
				if (intValidItems[intL].subCategory == ESubCategory.HasUpgradeBar) {
					//need to look up which upgrade bar is the match
					foreach (GameObject currentBarObject in bars) {
						UpgradeBar intSelectedBar = currentBarObject.GetComponent("UpgradeBar") as UpgradeBar;
						if(intSelectedBar.itemType == intValidItems[intL].type){
							upgradeBar = intSelectedBar;
						}
					}
				}


				foreach (exSpriteFont intCurrentShopItem in shopItems) {
					// Pack price text and coin count come straight from remote values. Any other
					// coin item keeps its existing text.
					if (intCurrentShopItem.gameObject.name == "RealMoneyPrice") {

						if(intValidItems[intL].type == EItem.BuyCoinPackOne){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage1Price");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackTwo){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage2Price");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackThree){
							intCurrentShopItem.text =  String.Empty + pt.GetValue("MrFrogCoinPackage3Price");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackFour){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage4Price");
						}

					}
					if (intCurrentShopItem.gameObject.name == "NumCoins") {

						if(intValidItems[intL].type == EItem.BuyCoinPackOne){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage1NumCoins");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackTwo){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage2NumCoins");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackThree){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage3NumCoins");
						}else if(intValidItems[intL].type == EItem.BuyCoinPackFour){
							intCurrentShopItem.text = String.Empty + pt.GetValue("MrFrogCoinPackage4NumCoins");
						}


					}
					if (intCurrentShopItem.gameObject.name == "Name") {
						// Coin packs use the raw item name and description, without the Language
						// lookups used for the other panels.
						intCurrentShopItem.text = intValidItems[intL].name;
					}
					// init the status item to be empty
					if (intCurrentShopItem.gameObject.name == "Status")
						intCurrentShopItem.text = String.Empty;
				}
				
				shopItems = currentShopItem.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer intCurrentShopItem in shopItems) {
					if (intCurrentShopItem.gameObject.name == "Icon")
						intCurrentShopItem.gameObject.renderer.material.mainTexture = intValidItems[intL].icon;
				}
			}
			yield return null;
			intL++;
		}
		coinsInitialised = true;
		if (DebugMode.DEBUG)
			Debug.Log("COINMENU Initialise Finished");
		
		// This is called only after every coin row has its remote price text, so the store's
		// product list is applied on top of it.
		IAB.CanApplyProductList();//HERE-TO APPLY PRICING INFO BASED ON IF IN EDITOR OR NOT!
	}
	
	// BUY ITEMS

	public void BuyDoubleCoins() {
	}
	
	public void BuyCoinPackOne() {
		IAB.BuyCoinPackOne();
	}
	
	public void BuyCoinPackTwo() {
		IAB.BuyCoinPackTwo();
	}
	
	public void BuyCoinPackThree() {
		IAB.BuyCoinPackThree();
	}

	public void BuyCoinPackFour() {
	}

	// VIP PURCHASE DIRECTLY FROM COIN MENU
	public void BuyVIP() {
		IAB.BuyVIP();
	}

	// VIP RESTORE PURCHASE SPECIFICALLY FOR VIP
	public void RestoreVIPButtonPressed() {
		if (DebugMode.DEBUG)
			Debug.Log("RestoreVIPButtonPressed");

		//  CHECK IF PURCHASED AND ENABLE OR REMOVE BUY BUTTON APPROPRIATELY!!
		if (IAB.HasPurchasedVIP())
			EnableVIPStatus();

		GameControl.LogFlurryEvent("NoAds:RestoreVIP", "GameState", "" + gc.gameState);
	}

	// SPECIFIC ACTIONS TO TAKE WHEN ENABLING VIP STATUS
	public void EnableVIPStatus() {
		if (player.ItemCount(EItem.DoubleCoins) > 0 && DebugMode.DEBUG)
			Debug.LogWarning("PLAYER ALREADY HAS DOUBLE COINS!");

		if (DebugMode.DEBUG)
			Debug.Log("VIP STATUS ENABLED!!!");

		// DoubleCoins is added only once, so restoring VIP again does not stack it.
		if (player.ItemCount(EItem.DoubleCoins) == 0)
			player.AddItem (EItem.DoubleCoins, EItemCategory.Coins);


		// VIP is processed as IAP 5, the profile is marked as paid and ad serving is turned off
		// before the badge and play button are refreshed.
		gc.IAPSuccess (5); // PROCESS IAP 5 - VIP UPDATE
		pm.UpgradeFromFreeToPaid();

		// Passes no delay, because by the time a purchase or restore happens the coin list already
		// exists.
		StartCoroutine_Auto(RemoveAdsFromCoinsList(0));

		// Admob
		gc.HideAdBanner ();
		gc.NoAdsDismissButtonPressed ();
		gc.admobEnabled = false;
		gc.adBanner.disableAdMob = true;

		((VIPBadge) GameObject.Find("VIPBadge").GetComponent(typeof(VIPBadge))).Init();
		
		GameObject playButton = GameObject.Find("_8_PlayButton");
		if (playButton != null)
			playButton.SendMessage("VIPCheck");
	}
	
	public IEnumerator RemoveAdsFromCoinsList(float _delay) {
		yield return new WaitForSeconds(_delay);
		
		UIListItem itemFromScroller = (UIListItem)((UIScrollList) GameObject.Find("_CoinsList")
		 .GetComponent(typeof(UIScrollList))).GetItem(0);
		if (DebugMode.DEBUG)
			Debug.Log("NAME:" + itemFromScroller.gameObject.name);
		if (DebugMode.DEBUG)
			Debug.Log(String.Empty + UnityBuiltins.parseInt((int)EItem.VIP) + "Parent");
		// Only removes the first list entry, and only when it is the VIP row. PopulateCoins adds
		// that row first, under the same "50Parent" name, so that it sits at index 0.
		if (itemFromScroller.gameObject.name == (String.Empty + UnityBuiltins.parseInt((int)EItem.VIP) + "Parent")) {
			((UIScrollList) GameObject.Find("_CoinsList")
		 .GetComponent(typeof(UIScrollList))).RemoveItem(0, true);
		}
	}
	
	// MAIN BUY HANDLER
	public void BuyItem(EItem _type) {
		bool intSuccess = true;
		Item currentItem = GetItemByType(_type);
		// Coin-category items are never charged in game coins. They go to the store purchase
		// calls, and VIP opens the no-ads prompt.
		if  (currentItem.category == EItemCategory.Coins) {
			if (DebugMode.DEBUG)
				Debug.LogWarning("IAP REQUESTED: WILL ONLY COMPLETE ON IOS / ANDROID DEVICE");
			switch (currentItem.type) {
			case EItem.BuyCoinPackOne:
				BuyCoinPackOne();
				break;
			case EItem.BuyCoinPackTwo:
				BuyCoinPackTwo();
				break;
			case EItem.BuyCoinPackThree:
				BuyCoinPackThree();
				break;
			case EItem.BuyCoinPackFour:
				BuyCoinPackFour();
				break;
			case EItem.VIP:
				gc.NoAdsCoinsListButtonPressed();
				break;
			default:
				break;
			}
		}else{
			if (DebugMode.DEBUG)
				Debug.Log("ItemManager:BuyItem: " + _type);
			// This looks the item up by type and then again by name. Names must therefore be
			// unique, which ValidateItems only logs about.
			if (Buy(GetItemByType(_type).name) == intSuccess) {
				StartCoroutine_Auto(frogAnim.PlayWelcome());
			}else{
				if (DebugMode.DEBUG)
					Debug.LogWarning("Maybe let user know they couldnt buy, or ask them to get more coins");
			}
		}
	}
	
	public bool Buy(string _name) {
		if (DebugMode.DEBUG)
			Debug.Log("ITEM NAME: " + _name);
		bool intSuccess = true;
		
		// Validate to check if buyable!
		if (DebugMode.DEBUG)
			Debug.LogWarning("Note: Could try disabled Input Manager here to prevent multiple parallel purchases");
		
		if (DebugMode.DEBUG)
			Debug.Log("BuyingItem: " + _name);
		Item currentItem = GetItemByName(_name);
		
		// The max-amount refusal applies only to Item-category goods. Clothing falls through, so
		// owned clothing is equipped instead of bought again.
		if (PlayerHasMaxAmount(currentItem) && currentItem.category == EItemCategory.Item) {
			if (DebugMode.DEBUG)
				Debug.LogWarning("Unable to purchase, player has max amount allowed to buy");
			if (DebugMode.DEBUG)
				Debug.LogWarning("Alternatively could let them buy, but limit display, OR MAKE DISPLAY TAKE LARGER NUMBERS");
			am.PlayFX(AudioFX.Error, 1);
			if(currentItem.type == EItem.SkipTalentOne || currentItem.type == EItem.SkipTalentTwo || currentItem.type == EItem.SkipTalentThree){
				purchaseMessage.ShowMessage(Language.Get("PurchaseFailedFor", "Shop") + "\n" + Language.Get(currentItem.name + "_N") + "\n" + Language.Get("PlayGameToCollectTalent", "Shop"),EMessageColour.Bad);

			}else{
			purchaseMessage.ShowMessage(Language.Get("PurchaseFailedFor", "Shop") + "\n" + Language.Get(currentItem.name + "_N") + "\n" + Language.Get("MaxAmountIs", "Shop") + " (" + currentItem.maxAmount + ")!",EMessageColour.Bad);
			}
			intSuccess = false;
		}else{
			// The count check against maxAmount is repeated here for clothing, which skips the
			// first check. It stops a second purchase of a piece the player already owns.
			if ((player.CanAffordAmount(currentItem.cost)) && player.ItemCount(currentItem.type) < currentItem.maxAmount) {
				purchaseMessage.ShowMessage(String.Empty +	Language.Get(currentItem.name + "_N") + "\n" + Language.Get("PurchaseItemSuccess", "Shop"),EMessageColour.Good);
				am.PlayFX(AudioFX.PurchaseItem, 1f);
				// Coins are subtracted before the item is added and applied. The analytics events
				// that follow read the new item count as the upgrade level.
				player.SubtractNumCoins(currentItem.cost);
				player.AddItem(currentItem.type, currentItem.category);
				player.ApplyItems();
				if (DebugMode.DEBUG)
					Debug.Log("Finished Applying Items");
				GameControl.LogFlurryEvent("BuyItem",String.Empty + currentItem.category,String.Empty + currentItem.type);


				if(currentItem.subCategory == ESubCategory.HasUpgradeBar){
					GameControl.LogFlurryEvent("BuyItem",String.Empty + currentItem.type + "Level",String.Empty + player.ItemCount(currentItem.type));

				}


				
				if (DebugMode.DEBUG)
					Debug.Log("THE ITEM NAME: " + currentItem.name);
				// Each tongue length purchase adds one to the tongue badge objective and refreshes
				// the badges.
				if (currentItem.type == EItem.IncreaseTongueLength) {
					om.Add(EObj.BadgeTongueLevelMax, 1);
					bm.UpdateBadges();
				}
				if (currentItem.subCategory == ESubCategory.HasUpgradeBar) {

					GameObject[] bars = GameObject.FindGameObjectsWithTag("UpgradeBar");
					foreach (GameObject currentBarObject in bars) {
						UpgradeBar intSelectedBar = currentBarObject.GetComponent("UpgradeBar") as UpgradeBar;
						if(intSelectedBar.itemType == currentItem.type){
							intSelectedBar.UpdateSegments();
							// After buying a level, the cost moves to the next level's price, but
							// only while the player is below max. At max, the last price stays.
							if (player.ItemCount(currentItem.type) < currentItem.maxAmount) {
							currentItem.cost = intSelectedBar.GetCurrentPrice();
							}
						}
					}
				}
				// A bought piece of clothing replaces whatever was equipped in its category.
				if (ValidClothingCategory(currentItem.category)) {
					player.UnEquipCategory(currentItem.category);
					player.EquipItem(currentItem.type);
					om.Add(EObj.AchievementClothingPurchased, 1);
				}
			}else if((player.HasItem(currentItem.type)) && (ValidClothingCategory(currentItem.category))){
				am.PlayFX(AudioFX.EquipClothing, 1);
				if (DebugMode.DEBUG)
					Debug.Log("Player already has item - equipping");
				player.UnEquipCategory(currentItem.category);
				player.EquipItem(currentItem.type);
				om.Add(EObj.AchievementClothingPurchased, 1);
				if (DebugMode.DEBUG)
					Debug.LogWarning("Do we want to reward this achievement for just equipping the clothing, or does the player have to buy new clothing? This would not be possible if player has already bought all clothing");
				GameControl.LogFlurryEvent("EquipItem",String.Empty + currentItem.category,String.Empty + currentItem.type);
			}else{
				if (DebugMode.DEBUG)
					Debug.Log("Unable to buy, check money");
				gc.ShowNeedMoreCoinsPrompt();
				am.PlayFX(AudioFX.Error, 1);
				intSuccess = false;
			}
			if (DebugMode.DEBUG)
				Debug.Log("Re-Initilise Menu Items");
			// The panel of the bought item is rebuilt so buttons, prices and coin icons match the
			// new state. Items are saved at once instead of waiting for pause or quit.
			if (currentItem.category == EItemCategory.Item) {
				StartCoroutine(InitUtilityItems());
			}else{
				StartCoroutine(InitShopItems());
			}
			saveRequired = true;
			SaveItems();
		}
		return intSuccess;
	}
	
	//checks if player has max ammount or more... cant be more, but just checking
	public bool PlayerHasMaxAmount(Item _item) {
		if (DebugMode.DEBUG)
			Debug.Log("Does player have max amount of item: " + _item.name);
		bool intHasMax = false;
		// The count is taken on baseType, while the limit is taken from the entry for type.
		// Several pack sizes can share one counter this way. For example, with 8 held, a pack of 5
		// and a max of 10, 8 + 5 = 13 > 10, so the check returns true.
		int intCurrentAmount = player.ItemCount(_item.baseType);
		int intMaxAmmount = GetItemByType(_item.type).maxAmount; 
		if (DebugMode.DEBUG)
			Debug.Log("Player Amount: " + intCurrentAmount);
		if (DebugMode.DEBUG)
			Debug.Log("Item Pack Amount: " + _item.packAmount);
		if (DebugMode.DEBUG)
			Debug.Log("Item max amount: " + intMaxAmmount);
		if ((intCurrentAmount) + _item.packAmount > intMaxAmmount) //+ pack amount to check if they will now have too many
			intHasMax = true;
		return intHasMax;
	}

	
	public void ValidateItems() {
		// Duplicate names are only logged, and only in debug builds. Lookups by name return the
		// first match.
		if (items.Length == 0) return;
		System.Collections.ArrayList intNames = new System.Collections.ArrayList();
		foreach (Item item in items) {
			if (intNames.Contains(item.name)) {
				if (DebugMode.DEBUG)
					Debug.LogError("ItemManager::ValidateItems() - Duplicate item names! " + item.name);
			}
			intNames.Add(item.name);
		}
	}
	
	public void LoadItems() {
		foreach (Item currentItem in items) {
			currentItem.Load();
		}
	}
	
	public void SaveItems() {
		foreach (Item currentItem in items) {
			currentItem.Save();
		}
		// Commits every item's PlayerPrefs writes to disk in one call and clears the pending-save
		// flag.
		PlayerPrefs.Save();
		saveRequired = false;
	}
	
	// HELPER FUNCTIONS
	public Item GetItemByName(string _name) {
		// Returns the first item whose name matches, or null when none does.
		foreach (Item currentItem in items) {
			if (currentItem.name == _name) return currentItem;
		}
		if (DebugMode.DEBUG)
			Debug.LogError("ITEM NOT FOUND!: " + _name);
		return null;//should never be hit but ok!
	}
	
	public Item GetItemByType(EItem _type) {
		// Returns the first item whose type matches, or null when none does.
		foreach (Item currentItem in items) {
			if (currentItem.type == _type) return currentItem;
		}
		if (DebugMode.DEBUG)
			Debug.LogError("ITEM NOT FOUND!: " + _type);
		return null;//should never be hit but ok!
	}
	
	// APPLY
	public void ApplyHat(EItem _type) {
		Item currentItem = GetItemByType(_type);
		// Hats write to the instance material and also change the frog animation type. Face and
		// body below write to the shared material, which affects every renderer that uses it.
		currentItem.targetRenderer.material.mainTexture = (currentItem.sourceTexture);
		frogAnim.SetAnimType(currentItem.animType);
	}
	
	public void ApplyFace(EItem _type) {
		Item currentItem = GetItemByType(_type);
		currentItem.targetRenderer.sharedMaterial.mainTexture = (currentItem.sourceTexture);
	}
	
	public void ApplyBody(EItem _type) {
		Item currentItem = GetItemByType(_type);
		currentItem.targetRenderer.sharedMaterial.mainTexture = (currentItem.sourceTexture);
	}
	
	// APPLICATION HANDLERS
	public void OnApplicationPause() {
		// Saves on pause as well as on quit, because mobile apps can be killed while paused
		// without a quit callback.
		if (saveRequired == true) {
			SaveItems();
		}
	}
	
	public void OnApplicationQuit() {
		if (saveRequired == true) {
			SaveItems();
		}
	}
	
	// Word-wrapping twin of GetFormattedTextCharacters for languages written with letters: a
	// newline goes before the word that would take a line past _charsPerLine characters.
	public String GetFormattedText(string _plainText, int _charsPerLine) {
		string _formattedText = String.Empty;
		int charsSinceNewLine = 0;
		foreach (string word in _plainText.Split(' ')) {
			if (charsSinceNewLine > 0 && charsSinceNewLine + 1 + word.Length > _charsPerLine) {
				_formattedText = _formattedText + "\n";
				charsSinceNewLine = 0;
			} else if (charsSinceNewLine > 0) {
				_formattedText = _formattedText + " ";
				charsSinceNewLine++;
			}
			_formattedText = _formattedText + word;
			charsSinceNewLine += word.Length;
		}
		return _formattedText;
	}
	
	public String GetFormattedTextCharacters(string _plainText, int _charsPerLine) {
		string _formattedText=null;
		// Text shorter than a line is returned unchanged. Otherwise a newline is added after every
		// _charsPerLine characters, with no regard for word boundaries. For example, 20 characters
		// at 9 per line give lines of 9, 9 and 2.
		if (_plainText.Length < _charsPerLine) {
			_formattedText = _plainText;
		}else{
			//insert a new line every x characters!
			int charsSinceNewLine = 0;
			_formattedText = String.Empty;
			// Builds the result one character per string concatenation, so the cost grows with the
			// square of the text length.
			for (int i = 0; i < _plainText.Length; i++) {
				_formattedText = _formattedText + _plainText.Substring(i,1);
				charsSinceNewLine++;
				if (charsSinceNewLine >= _charsPerLine) {
					charsSinceNewLine = 0;
					_formattedText = _formattedText + "\n";	
				}
			}
		}
		return _formattedText;
	}
}
