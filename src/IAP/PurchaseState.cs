namespace IAP
{
	public enum PurchaseState
	{
		Purchased,
		Cancelled,
		Refunded
	}
}
