// A row of IABManager's product table: the store's product id and the EItem it sells (as an int).
[System.Serializable]
public class CProduct {
	public string productId;
	public int itemType;
}
