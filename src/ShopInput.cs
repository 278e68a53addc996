using UnityEngine;
using System.Collections;

//Structure that links an item's index in the Item manager's itemArray ( type int ) 
//  with the button name that represents that item 
public class ShopInput : MonoBehaviour {
	
	public  enum EShopMode{
		Clothing,
		Items,
		Coins,
		VIP
	}
	
    /// <summary>
    /// Maps a GameObject name to an item index. Taps look up the hit transform's name here.
    /// </summary>
    private Hashtable items;
	
    public UIListItem listItem;
	public UIListItem coinListItem_1;
	public UIListItem coinListItem_VIP;
    public UIListItem coinsListItem_FreeCoinsTitle;
    public UIListItem coinsListItem_FaceBookLike;
    public UIListItem coinsListItem_TwitterFollow;
    public UIListItem coinsListItem_Tapjoy;
    public UIScrollList scrollList;
    public UIScrollList itemsScrollList;
	public UIScrollList coinsScrollList;
	public EShopMode shopMode;
	
    void Start () {
        //The shop mode defaults to clothing
        shopMode = EShopMode.Clothing;
        items = new Hashtable();
    }
    //call this function to add items to the scrollLists to display and create button delegates for the EZ GUI
	private void AddShopSpacer (int _type) {
		UIListItem newItem;
		switch(_type){
		default:
			newItem = (UIListItem)Instantiate(coinsListItem_FreeCoinsTitle);
			break;
		case 0:
			newItem = (UIListItem)Instantiate(coinsListItem_FreeCoinsTitle);
			break;
		case 1:
			newItem = coinsListItem_FaceBookLike;
			break;
		case 2:
			newItem = coinsListItem_TwitterFollow;
			break;
		case 3:
			newItem = coinsListItem_Tapjoy;
			break;
		}
		
		
		
		if(newItem!=null) coinsScrollList.AddItem(newItem);
	}
	
    /// <summary>
    /// _type is the item index. The current shopMode picks both the template and the target list,
    /// so set it first.
    /// </summary>
    private void AddShopItem ( int _type) {   
		UIListItem newItem;
		if(shopMode == EShopMode.Coins){
			newItem = (UIListItem)Instantiate(coinListItem_1);
		}
		else if(shopMode == EShopMode.VIP)
		{
            if (DebugMode.DEBUG)
                Debug.Log("VIP Item Created");
 			newItem = (UIListItem)Instantiate(coinListItem_VIP);
 		}
		else{
        	newItem = (UIListItem)Instantiate(listItem);
		}
        //set the correct item's index in the mapping 'items' and set the event appropriately
        newItem.gameObject.name = _type + "" + "Parent";
        newItem.gameObject.tag = "EZGUIButton";
        newItem.gameObject.layer = 9;
        //if there is no button already assigned to this name, assign it.
        if (items[ newItem.gameObject.name ] == null)
        {
            items[ newItem.gameObject.name ] = _type;
        }
        else
        {
            if(DebugMode.DEBUG)
					Debug.LogWarning("Duplicate LIST ITEM NAMES!: " + newItem.gameObject.name);
        }
        UIButton[] itemButtons = newItem.GetComponentsInChildren<UIButton>();
        UIButton itemButton=null,itemEquipButton=null;
        foreach( UIButton thisbutton in itemButtons)
        {
            if (thisbutton.gameObject.name == "BuyButton")
                itemButton = thisbutton;
            if (thisbutton.gameObject.name == "EquipButton")
                itemEquipButton = thisbutton;
        }

        if(itemButton != null)
        {
            itemButton.gameObject.name = _type + "";
            itemButton.gameObject.tag                   = "EZGUIButton";
            itemButton.gameObject.layer                 = 9;
            // The buy and equip buttons both route to CheckForShopInput and map to the same index.
            itemButton.AddInputDelegate(new EZInputDelegate( CheckForShopInput ));
            //if there is no button already assigned to this name, assign it.
            if (items[ itemButton.gameObject.name ] == null)
            {
                items[ itemButton.gameObject.name ] = _type;
            }
            else
            {
                if(DebugMode.DEBUG)
					Debug.LogWarning("Duplicate ITEM NAMES!");
            }
        }

        if(itemEquipButton != null)
        {
            itemEquipButton.gameObject.name = _type + "equip";
            itemEquipButton.gameObject.tag = "EZGUIButton";
            itemEquipButton.gameObject.layer = 9;
            itemEquipButton.AddInputDelegate(new EZInputDelegate(CheckForShopInput));
            //if there is no button already assigned to this name, assign it.
            if (items[itemEquipButton.gameObject.name] == null)
            {
                items[itemEquipButton.gameObject.name] = _type;
            }
            else
            {
                if(DebugMode.DEBUG)
					Debug.LogWarning("Duplicate ITEM EQUIP NAMES!");
            }
        }
		
        // Clothing goes to scrollList and Items to itemsScrollList. Coins and VIP share
        // coinsScrollList.
        if ( this.shopMode == EShopMode.Clothing )
        {
            scrollList.AddItem( newItem );
        }
        else if( this.shopMode == EShopMode.Items )
        {
            itemsScrollList.AddItem( newItem );
        }
        else if( this.shopMode == EShopMode.VIP )
        {
            if (DebugMode.DEBUG)
                Debug.Log("VIP Item added to coins scrolllist");
 
  			coinsScrollList.AddItem( newItem );
        }
        else if( this.shopMode == EShopMode.Coins )
        {
            coinsScrollList.AddItem( newItem );
        }
    }
	//Sets the shop mode from its index.
	private void SetShopMode( int _mode )  {
		if(_mode == 0) {
			shopMode = EShopMode.Clothing;
		} else if(_mode == 1) {
			shopMode = EShopMode.Items;
		} else if(_mode == 2) {
			shopMode = EShopMode.Coins;
		} else if (_mode == 3) {
			shopMode = EShopMode.VIP;
		}
	}
 
    // this function is the press handler for a shop button.  
    void CheckForShopInput( ref POINTER_INFO ptr )
    {
        // Only taps count. The hit object's name must be a key in items, and an object named
        // "_ItemManager" must exist in the scene.
        if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) 
        {        
            if ( items[ ptr.hitInfo.transform.name ] != null )
            {
                //inform the item manager which item (the itemIndex) was tapped
                GameObject.Find("_ItemManager").SendMessage("BuyItem", items[ ptr.hitInfo.transform.name ] );
            }
            else
            {
                if(DebugMode.DEBUG)
					Debug.Log("Event Received, but this is not the button we are looking for:" 
                    + ptr.hitInfo.transform.name);
            }
        }
    }
}
