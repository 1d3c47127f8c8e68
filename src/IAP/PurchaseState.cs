/*
 * The owned state of a product; Product.purchaseState stays null until a product is owned.
 */
namespace IAP
{
	public enum PurchaseState
	{
		Purchased
	}
}
