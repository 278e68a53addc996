// The shop list a following AddShopItem goes to; the values are the ints ShopInput.SetShopMode takes.
public enum EMenuMode {
	Clothing = 0,
	Utilities = 1,
	Coins = 2,
	VIP = 3
}
