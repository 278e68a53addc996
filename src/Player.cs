/*
 * Keeps one player's name, coins and item inventory, and stores them in PlayerPrefs under keys
 * built from the player's id. The inventory holds at most one entry per item type, with an amount
 * count and an equipped flag of 1 or 0. AddItem either raises an existing entry's count or grows
 * the array by one. Load rebuilds the inventory through AddItem and EquipItem, then adds three
 * default items if they are absent. Save writes every entry back. Every inventory method loops
 * over items, so the array must be non-null first.
 */
using UnityEngine;

[System.Serializable]
public class Player : System.Object
{
	public string name;
	
	public int id;
	
	public int coins;
	
	public PlayerItem[] items;
	
	public Player()
	{
	}
	
	/// <summary>
	/// Lookup is by type only, so adding the same type under another category just raises the count
	/// and keeps the first category.
	/// </summary>
	public virtual void AddItem( EItem _item, EItemCategory _cat )
	{
		if (ItemExists(_item))
		{
			IncrementItemCount( _item );
		}
		else
		{
			AddNewItem( _item, _cat );
		}
	}
	
	public virtual bool IncrementItemCount( EItem _item )
	{
		foreach (PlayerItem item in items)
		{
			if ( item.type == _item )
			{
				item.amount = item.amount+1;
				return true;
			}
		}
		if ( DebugMode.DEBUG )
			Debug.LogWarning( "Problem adding item" );
		return false;
	}
	
	/// <summary>
	/// Returns true whenever the type is present, even when the amount is already 0 and stays
	/// there. Entries are never removed from the array.
	/// </summary>
	public virtual bool DecrementItemCount( EItem _item )
	{
		foreach (PlayerItem item in items)
		{
			if ( item.type == _item )
			{
				if ( item.amount > 0 )
					item.amount = item.amount-1;
				return true;
			}
		}
		if ( DebugMode.DEBUG )
			Debug.LogWarning( "Problem removing item" );
		return false;
	}
	
	public virtual int ItemCount( EItem _item )
	{
		foreach (PlayerItem item in items)
		{
			if ( item.type == _item )
			{
				return item.amount;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Builds a new array one slot longer, filled with fresh copies of each old entry. The new type
	/// goes last with amount 1 and unequipped. For example, three entries become four, and the new
	/// one sits at index 3.
	/// </summary>
	public virtual void AddNewItem( EItem _item, EItemCategory _cat )
	{
		PlayerItem[] buffer = new PlayerItem[items.Length];
		for (int i = 0; i < items.Length; ++i)
		{
			buffer[i] = new PlayerItem();
			buffer[i].amount = items[i].amount;
			buffer[i].type = items[i].type;
			buffer[i].category = items[i].category;
			buffer[i].equipped = items[i].equipped;
		}
		items = new PlayerItem[items.Length+1];
		for (int i = 0; i < buffer.Length; ++i)
		{
			items[i] = new PlayerItem();
			items[i].amount = buffer[i].amount;
			items[i].type = buffer[i].type;
			items[i].category = buffer[i].category;
			items[i].equipped = buffer[i].equipped;
		}
		items[items.Length-1] = new PlayerItem();
		items[items.Length-1].amount = 1;
		items[items.Length-1].type = _item;
		items[items.Length-1].category = _cat;
		items[items.Length-1].equipped = 0;
	}
	
	public virtual bool ItemExists( EItem _item )
	{
		foreach (PlayerItem item in items)
		{
			if ( item.type == _item )
			{
				return true;
			}
		}
		return false;
	}
	
	public virtual int GetNumCoins()
	{
		return coins;
	}
	
	public virtual void AddNumCoins( int _amount )
	{
		coins += _amount;
	}
	
	public virtual bool CanAffordAmount( int _amount )
	{
		return (( coins >= _amount ) ? true : false);
	}
	
	/// <summary>
	/// Only an equipped value of exactly 1 counts as equipped.
	/// </summary>
	public virtual bool IsItemEquipped( EItem _item )
	{
		if (ItemExists(_item))
		{
			foreach (PlayerItem item in items)
			{
				if ( item.type == _item )
				{
					return (( item.equipped == 1 ) ? true : false);
				}
			}
		}
		return false;
	}
	
	public virtual bool EquipItem( EItem _item )
	{
		if (ItemExists(_item))
		{
			foreach (PlayerItem item in items)
			{
				if ( item.type == _item )
				{
					item.equipped = 1;
					return true;
				}
			}
		}
		return false;
	}
	
	public virtual bool UnEquipItem( EItem _item )
	{
		if (ItemExists(_item))
		{
			foreach (PlayerItem item in items)
			{
				if ( item.type == _item )
				{
					item.equipped = 0;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Clears the equipped flag on every entry in the given category.
	/// </summary>
	public virtual void UnEquipCategory( EItemCategory _cat )
	{
		foreach (PlayerItem item in items)
		{
			if ( item.category == _cat )
				UnEquipItem( item.type );
		}
	}
	
	/// <summary>
	/// Either the whole amount is taken or nothing is. With 10 coins, subtracting 10 leaves 0,
	/// while subtracting 11 returns false and leaves 10.
	/// </summary>
	public virtual bool SubtractNumCoins( int _amount )
	{
		if ( _amount > coins )
		{
			if ( DebugMode.DEBUG )
				Debug.LogWarning( "Player does not have " + _amount + " coins! No coins subtracted!!" );
			return false;
		}
		else
		{
			coins -= _amount;
			return true;
		}
	}
	
	/// <summary>
	/// Amounts are added onto whatever items already holds, so loading twice doubles them.
	/// </summary>
	public virtual void Load()
	{
		name = PlayerPrefs.GetString( "player-name_" + id, "default" );
		coins = PlayerPrefs.GetInt( "player-coins_" + id, 0 );
		int numItems = PlayerPrefs.GetInt( "player-" + id + "-numitems", 0 );
		for (int i = 0; i < numItems; ++i)
		{
			var _itemType = (EItem)PlayerPrefs.GetInt( "player-" + id + "-itemtype-" + i, 0 );
			var _itemCat = (EItemCategory)PlayerPrefs.GetInt( "player-" + id + "-itemcat-" + i, 0 );
			int _itemAmount = PlayerPrefs.GetInt( "player-" + id + "-itemamount-" + i, 0 );
			int _itemEquipped = PlayerPrefs.GetInt( "player-" + id + "-itemequipped-" + i, 0 );
			// Each saved entry is replayed one unit at a time. A saved amount of 3 creates the
			// entry and then increments it twice, while a saved amount of 0 drops the entry and
			// its equipped flag.
			for (int j = 0; j < _itemAmount; ++j)
			{
				AddItem( _itemType, _itemCat );
				if ( _itemEquipped == 1 )
					EquipItem( _itemType );
			}
		}
		///////////// default //////////////
		if (!ItemExists(EItem.HatOne))
		{
			AddItem( EItem.HatOne, EItemCategory.Hat );
			EquipItem( EItem.HatOne );
		}
		if (!ItemExists(EItem.FaceOne))
		{
			AddItem( EItem.FaceOne, EItemCategory.Face );
			EquipItem( EItem.FaceOne );
		}
		if (!ItemExists(EItem.BodySix))
		{
			AddItem( EItem.BodySix, EItemCategory.Body );
			EquipItem( EItem.BodySix );
		}
		////////////////////////////////////
	}
	
	public virtual void Save()
	{
		PlayerPrefs.SetString( "player-name_" + id, name );
		PlayerPrefs.SetInt( "player-coins_" + id, coins );
		// Entries are written at indices 0 through count minus 1. Load reads only up to the stored
		// count, so higher-indexed keys left from a larger earlier save are ignored.
		PlayerPrefs.SetInt( "player-" + id + "-numitems", items.Length );
		for (int i = 0; i < items.Length; ++i)
		{
			PlayerPrefs.SetInt( "player-" + id + "-itemtype-" + i, ((int)(items[i].type)) );
			PlayerPrefs.SetInt( "player-" + id + "-itemcat-" + i, ((int)(items[i].category)) );
			PlayerPrefs.SetInt( "player-" + id + "-itemamount-" + i, items[i].amount );
			PlayerPrefs.SetInt( "player-" + id + "-itemequipped-" + i, items[i].equipped );
		}
	}
	
	public virtual void DebugPrint( string _id )
	{
	}
}
