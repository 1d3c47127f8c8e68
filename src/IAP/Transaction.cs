namespace IAP
{
	/// <summary>
	/// The record of a paid purchase.
	/// </summary>
	public class Transaction
	{
		public string orderId;
		public string productId;
	}
}
