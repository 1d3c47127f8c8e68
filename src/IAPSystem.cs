using System;
using Common.Support;
using IAP;
using UnityEngine;

/// <summary>
/// Interface and common data for all IAP classes.
/// </summary>
public abstract class IAPSystem : MonoBehaviour
{
	//
	//	IAPSystem Public Data
	//

	public IAPManager.Config config { get; set; }
	public bool isRequesting { get; private set; }
	public bool isPurchasing { get; private set; }

	//
	//	IAPSystem Public Interface
	//

	/// <summary>
	/// Returns false when the request cannot start; otherwise the callback runs on a later frame,
	/// with an empty list on failure.
	/// </summary>
	public virtual bool Request (string[] productIds, Action<bool, string, ProductList> onCompletionAction) { return false; }
	/// <summary>
	/// Returns false when the purchase cannot start; otherwise the callback runs on a later frame,
	/// after the caller has read the return value.
	/// </summary>
	public virtual bool Purchase (Product product, Action<PurchaseResult, string, Transaction> onCompletionAction) { return false; }

	//
	//	IAPSystem Protected Interface
	//

	protected void REQUEST_BEGIN (string[] productIds)
	{
		if (config.debugLogging) { Dbg.Log ("[IAPSystem] REQUEST_BEGIN \"{0}\"", string.Join ("\", \"", productIds)); }
		isRequesting = true;
	}

	protected void REQUEST_END (bool success, string error, ProductList products, Action<bool, string, ProductList> onCompletionAction)
	{
		if (config.debugLogging) { Dbg.Log ("[IAPSystem] REQUEST_END success={0} error=\"{1}\" count={2}", success, error, products.Count); }
		isRequesting = false;
		if (onCompletionAction != null) { onCompletionAction (success, error, products); }
	}

	protected void PURCHASE_BEGIN (Product product)
	{
		if (config.debugLogging) { Dbg.Log ("[IAPSystem] PURCHASE_BEGIN \"{0}\" consumable={1}", product.id, product.isConsumable); }
		isPurchasing = true;
	}

	protected void PURCHASE_END (Product product, PurchaseResult result, string error, Transaction transaction, Action<PurchaseResult, string, Transaction> onCompletionAction)
	{
		if (config.debugLogging) { Dbg.Log ("[IAPSystem] PURCHASE_END \"{0}\" result={1} error=\"{2}\"", product.id, result, error); }
		isPurchasing = false;
		if (onCompletionAction != null) { onCompletionAction (result, error, transaction); }
	}
}
