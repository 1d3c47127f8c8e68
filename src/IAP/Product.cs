namespace IAP
{
	/// <summary>
	/// A product as the store lists it; isConsumable is set by the game before it buys one.
	/// </summary>
	public class Product
	{
		public string id;
		public string formattedPrice;
		public bool isConsumable;
		/// <summary>
		/// Null until the store reports the product as owned.
		/// </summary>
		public PurchaseState? purchaseState;
	}
}
