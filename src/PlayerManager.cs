/*
 * Keeps the save data for a fixed set of players and applies the active player's owned and
 * equipped items to scene objects. PreStart must run before Start. It finds the game, objectives,
 * item, stats, tongue and VIP badge components, numbers the player slots and loads each player, so
 * that ApplyItems in Start has both data and targets. The coin and item methods forward to the
 * active Player. They then either save at once or set saveRequired, which the pause and quit
 * handlers check before saving.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PlayerManager : MonoBehaviour
{
	/// <summary>
	/// Has effect only when DebugMode.DEBUG is also on. In that case Start overwrites the active
	/// player's coins with 500000.
	/// </summary>
	public bool freeCoins;

	/// <summary>
	/// Set when a change is not saved at once: coins gained during play, or any DecreaseItem call.
	/// This class never resets it to false, so once it is set, every later pause or quit saves.
	/// </summary>
	public bool saveRequired;

	/// <summary>
	/// InitPlayers indexes players from 0 to maxPlayers - 1, so the array needs at least maxPlayers
	/// entries. LoadPlayers and SavePlayers use players.Length instead.
	/// </summary>
	public int maxPlayers = 10;

	public Player[] players;

	/// <summary>
	/// Read from the players-activeplayer preference in InitPlayers, with 0 when the key is absent.
	/// Every forwarding method indexes players with it.
	/// </summary>
	public int activePlayer;

	public FrogAnimation frog;

	/// <summary>
	/// These references are filled only by PreStart and stay null until then. ApplyItems and
	/// AddNumCoins depend on them.
	/// </summary>
	private GameControl gc;

	private ItemManager itemMan;

	private StatsManager sm;

	private TongueControl tc;

	private ObjectivesManager om;

	private VIPBadge vipBadge;

	/// <summary>
	/// Applies the active player's items, using the references and loaded data that PreStart
	/// prepared.
	/// </summary>
	public virtual void Start()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("PLAYER MANAGER: START");
		}
		ApplyItems();
		if (!freeCoins)
		{
			return;
		}
		if (!DebugMode.DEBUG)
		{
			return;
		}
		players[activePlayer].coins = 500000;
		if (!DebugMode.DEBUG)
		{
			return;
		}
		Debug.LogWarning("TEST MODE ACTIVE! - Giving Player 500000 coins!!!!");
	}

	public virtual void PreStart()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("PLAYER MANAGER: PRE-START");
		}
		// GameObject.Find matches by name, so each named object must exist and be active.
		// Otherwise GetComponent is called on a null result and throws.
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		om = GameObject.Find("_ObjectivesManager").GetComponent(typeof(ObjectivesManager)) as ObjectivesManager;
		itemMan = GameObject.Find("_ItemManager").GetComponent(typeof(ItemManager)) as ItemManager;
		sm = GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager)) as StatsManager;
		tc = GameObject.Find("Tongue").GetComponent(typeof(TongueControl)) as TongueControl;
		vipBadge = GameObject.Find("VIPBadge").GetComponent(typeof(VIPBadge)) as VIPBadge;
		// InitPlayers picks the active index and sets each slot's id before Load is called on any
		// player.
		InitPlayers();
		LoadPlayers();
	}

	public virtual void InitPlayers()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("InitPlayers");
		}
		activePlayer = PlayerPrefs.GetInt("players-activeplayer", 0);
		for (int i = 0; i < maxPlayers; i++)
		{
			players[i].id = i;
		}
	}

	/// <summary>
	/// Walks the active player's item array once. Consumable Item entries become effects or base
	/// items. Hat, Face and Body entries go to ItemManager only when equipped. It runs at Start and
	/// after every equip or unequip, so upgrade values are set from amounts, not added onto earlier
	/// values.
	/// </summary>
	public virtual void ApplyItems()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("ApplyItems");
		}
		PlayerItem[] items = players[activePlayer].items;
		for (int i = 0; i < items.Length; i++)
		{
			EItemCategory category = items[i].category;
			if (category == EItemCategory.Item)
			{
				EItem type = items[i].type;
				// Tongue length is 60 plus 15 per level: amount 2 gives 60 + 30 = 90. The tongue
				// is looked up by name again here instead of through tc.
				if (type == EItem.IncreaseTongueLength)
				{
					((TongueControl)GameObject.Find("Tongue").GetComponent(typeof(TongueControl))).maxTongueLength = 60f + 15f * items[i].amount;
				}
				else if (type == EItem.Encore)
				{
					// AddItem saves immediately. DecreaseItem then takes one of this type off if
					// any is held and marks a save as required.
					AddItem(EItem.Encore, EItemCategory.Item);
					DecreaseItem(items[i].type);
				}
				else if (type == EItem.Exploder)
				{
					AddItem(EItem.Exploder, EItemCategory.Item);
					DecreaseItem(items[i].type);
				}
				else if (type == EItem.Shield)
				{
					AddItem(EItem.Shield, EItemCategory.Item);
					DecreaseItem(items[i].type);
				}
				else if (type == EItem.IncreaseMultiplier)
				{
					AddItem(EItem.IncreaseMultiplier, EItemCategory.Item);
					DecreaseItem(items[i].type);
				}
				else if (type == EItem.EncoreThreePack)
				{
					// Each pack owned adds its size in base items, so two Encore three-packs add 6
					// Encore; then every pack owned is used up.
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.Encore, EItemCategory.Item, 3);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ExploderThreePack)
				{
					for (int k = 0; k < items[i].amount; k++)
					{
						MultiAddItem(EItem.Exploder, EItemCategory.Item, 3);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.MultiplierThreePack)
				{
					for (int l = 0; l < items[i].amount; l++)
					{
						MultiAddItem(EItem.IncreaseMultiplier, EItemCategory.Item, 3);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ShieldThreePack)
				{
					for (int m = 0; m < items[i].amount; m++)
					{
						MultiAddItem(EItem.Shield, EItemCategory.Item, 3);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.EncoreSixPack)
				{
					for (int n = 0; n < items[i].amount; n++)
					{
						// Six-packs follow the three-pack rule with 6 per pack, so one
						// EncoreSixPack gives 6 Encore.
						MultiAddItem(EItem.Encore, EItemCategory.Item, 6);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ExploderSixPack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.Exploder, EItemCategory.Item, 6);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.MultiplierSixPack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.IncreaseMultiplier, EItemCategory.Item, 6);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ShieldSixPack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.Shield, EItemCategory.Item, 6);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.EncoreNinePack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						// Nine-packs give 9 per pack: amount 2 gives 18 Encore. They are added one
						// at a time through MultiAddItem, and each AddItem call saves.
						MultiAddItem(EItem.Encore, EItemCategory.Item, 9);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ExploderNinePack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.Exploder, EItemCategory.Item, 9);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.MultiplierNinePack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.IncreaseMultiplier, EItemCategory.Item, 9);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.ShieldNinePack)
				{
					for (int j = 0; j < items[i].amount; j++)
					{
						MultiAddItem(EItem.Shield, EItemCategory.Item, 9);
					}
					while (ItemCount(items[i].type) > 0)
						DecreaseItem(items[i].type);
				}
				else if (type == EItem.SkipTalentOne)
				{
					// Any positive amount skips talent 1 through ObjectivesManager. The count is
					// not used up here; ResetSkipTalents clears these entries.
					if (items[i].amount > 0)
					{
						om.SkipTalent(1);
					}
				}
				else if (type == EItem.SkipTalentTwo)
				{
					if (items[i].amount > 0)
					{
						om.SkipTalent(2);
					}
				}
				else if (type == EItem.SkipTalentThree)
				{
					if (items[i].amount > 0)
					{
						om.SkipTalent(3);
					}
				}
				else if (type == EItem.UpgradeFreezeBug)
				{
					// Lasts 2 plus 1 per level: amount 3 gives 5. The time award on the next
					// branch uses the same formula.
					gc.freezeDuration = 2f + items[i].amount * 1f;
				}
				else if (type == EItem.UpgradeTimeBug)
				{
					gc.timeAwardAmount = 2f + items[i].amount * 1f;
				}
				else if (type == EItem.UpgradeDoubleScore)
				{
					// Multiplier is 2 plus the amount, so amount 0 gives 2 and amount 1 gives 3.
					tc.bonusBugMultiplier = 2f + items[i].amount;
				}
				else if (type == EItem.VIP)
				{
					// The amount is not checked, so an entry with amount 0 still initialises the
					// badge.
					vipBadge.Init();
				}
				continue;
			}
			if (category == EItemCategory.Hat)
			{
				// equipped is an int flag, and only the value 1 counts as equipped.
				if (items[i].equipped == 1)
				{
					itemMan.ApplyHat(items[i].type);
				}
				continue;
			}
			if (category == EItemCategory.Face)
			{
				if (items[i].equipped == 1)
				{
					itemMan.ApplyFace(items[i].type);
				}
				continue;
			}
			if (category == EItemCategory.Body && items[i].equipped == 1)
			{
				itemMan.ApplyBody(items[i].type);
			}
		}
	}

	/// <summary>
	/// Drains all three skip-talent counts to zero one at a time. DecreaseItem only sets
	/// saveRequired, so nothing is written until a later save.
	/// </summary>
	public virtual void ResetSkipTalents()
	{
		while (ItemCount(EItem.SkipTalentOne) > 0)
		{
			DecreaseItem(EItem.SkipTalentOne);
		}
		while (ItemCount(EItem.SkipTalentTwo) > 0)
		{
			DecreaseItem(EItem.SkipTalentTwo);
		}
		while (ItemCount(EItem.SkipTalentThree) > 0)
		{
			DecreaseItem(EItem.SkipTalentThree);
		}
	}

	/// <summary>
	/// Calls AddItem _amount times, so it saves once per unit. A zero or negative _amount adds
	/// nothing.
	/// </summary>
	public virtual void MultiAddItem(EItem _item, EItemCategory _itemCategory, int _amount)
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("MultiAddItem : " + _item);
		}
		for (int i = 0; i < _amount; i++)
		{
			AddItem(_item, _itemCategory);
		}
	}

	public virtual int GetNumCoins()
	{
		return players[activePlayer].GetNumCoins();
	}

	public virtual void AddNumCoins(int _amount)
	{
		players[activePlayer].AddNumCoins(_amount);
		// Outside PlayGame the change is written immediately. During play only saveRequired is
		// set, and the write waits for a later save such as pause or quit.
		if (gc.getState() != EGameState.PlayGame)
		{
			SavePlayers();
		}
		else
		{
			saveRequired = true;
		}
	}

	public virtual bool CanAffordAmount(int _amount)
	{
		return players[activePlayer].CanAffordAmount(_amount);
	}

	public virtual bool SubtractNumCoins(int _amount)
	{
		// Saves whether or not the subtraction succeeded, and returns the Player's result
		// unchanged.
		bool result = players[activePlayer].SubtractNumCoins(_amount);
		SavePlayers();
		return result;
	}

	public virtual bool HasItem(EItem _item)
	{
		return players[activePlayer].ItemExists(_item);
	}

	public virtual bool HasShield()
	{
		// Needs both an entry and a positive count, so a shield entry at 0 counts as no shield.
		return players[activePlayer].ItemExists(EItem.Shield) && players[activePlayer].ItemCount(EItem.Shield) > 0;
	}

	public virtual int ItemCount(EItem _item)
	{
		return players[activePlayer].ItemCount(_item);
	}

	public virtual void DecreaseShield()
	{
		DecreaseItem(EItem.Shield);
	}

	public virtual void DecreaseItem(EItem _item)
	{
		// Leaves the count alone when the item is missing or already at 0, so counts do not drop
		// below zero here. saveRequired is set either way.
		if (players[activePlayer].ItemExists(_item) && players[activePlayer].ItemCount(_item) > 0)
		{
			players[activePlayer].DecrementItemCount(_item);
		}
		saveRequired = true;
	}

	public virtual void UnEquipCategory(EItemCategory _cat)
	{
		players[activePlayer].UnEquipCategory(_cat);
		SavePlayers();
	}

	public virtual void AddItem(EItem _item, EItemCategory _cat)
	{
		players[activePlayer].AddItem(_item, _cat);
		SavePlayers();
	}

	public virtual void EquipItem(EItem _item)
	{
		players[activePlayer].EquipItem(_item);
		// Reapplies every item so the scene matches the new equipped set, then saves.
		ApplyItems();
		SavePlayers();
	}

	public virtual void UnEquipItem(EItem _item)
	{
		players[activePlayer].UnEquipItem(_item);
		ApplyItems();
		SavePlayers();
	}

	public virtual bool IsItemEquipped(EItem _item)
	{
		return players[activePlayer].IsItemEquipped(_item);
	}

	public virtual void LoadPlayers()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("LoadPlayers");
		}
		// Loads every array slot, not just the first maxPlayers.
		for (int i = 0; i < players.Length; i++)
		{
			players[i].Load();
		}
	}

	public virtual void SavePlayers()
	{
		for (int i = 0; i < players.Length; i++)
		{
			players[i].Save();
		}
		// Flushes the stored values after every player has written them. saveRequired is left
		// unchanged.
		PlayerPrefs.Save();
	}

	public virtual void OnApplicationPause()
	{
		// Saves only when a change is pending; the other paths already saved.
		if (saveRequired)
		{
			SavePlayers();
		}
	}

	public virtual void OnApplicationQuit()
	{
		if (saveRequired)
		{
			SavePlayers();
		}
	}
}
