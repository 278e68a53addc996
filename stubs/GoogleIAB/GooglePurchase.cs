// Stand-in for Prime31's GooglePurchase and GoogleSkuInfo (Google In-App Billing for Android): what the game reads.
public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string price { get; set; }

	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId + ", price: " + price; }
}
