/// <summary>
/// A product offered through OGIap; priceString is shown until the store reports its own price.
/// </summary>
public class OGIapProductData
{
	public string productId;
	public bool isConsumable;
	public string priceString;
}
