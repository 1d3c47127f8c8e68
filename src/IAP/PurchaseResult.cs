/*
 * How a purchase ended, as reported to Purchase's completion callback.
 */
namespace IAP
{
	public enum PurchaseResult
	{
		Success,
		Failed,
		Cancelled
	}
}
