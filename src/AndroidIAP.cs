using System;
using System.Collections.Generic;
using Billing;
using IAP;
using UnityEngine;

/// <summary>
/// Android-specific in-app purchase code, talking to the Google Play store.
/// </summary>
public class AndroidIAP : IAPSystem
{
	//
	//	IAPSystem Public Interface
	//

	public override bool Request (string[] productIds, Action<bool, string, ProductList> onCompletionAction)
	{
		// One request runs at a time; a second call while one is pending returns false.
		if (!isRequesting)
		{
			REQUEST_BEGIN (productIds);

			Store.queryProducts (productIds, delegate (StoreResponse response, List<StoreProduct> items)
			{
				ProductList products = new ProductList ();
				foreach (StoreProduct item in items)
				{
					Product p = new Product ();
					p.id = item.productId;
					p.formattedPrice = item.price;
					// An owned product is one bought earlier and not consumed, e.g. remove-ads.
					if (item.owned) { p.purchaseState = PurchaseState.Purchased; }
					products.Add (p);
				}

				bool success = response == StoreResponse.Ok;
				REQUEST_END (success, success ? string.Empty : response.ToString (), products, onCompletionAction);
			});

			return true;
		}

		return false;
	}

	public override bool Purchase (Product product, Action<PurchaseResult, string, Transaction> onCompletionAction)
	{
		if (!isPurchasing)
		{
			PURCHASE_BEGIN (product);

			Store.purchase (product.id, delegate (StoreResponse response, StorePurchase purchase)
			{
				if (response == StoreResponse.Ok)
				{
					// A consumable is used up at once so that it can be bought again; anything else
					// stays owned.
					if (product.isConsumable) { Store.consume (product.id); }
					else { product.purchaseState = PurchaseState.Purchased; }

					PURCHASE_END (product, PurchaseResult.Success, string.Empty, new Transaction (), onCompletionAction);
				}
				else
				{
					PurchaseResult result = response == StoreResponse.UserCancelled ? PurchaseResult.Cancelled : PurchaseResult.Failed;
					PURCHASE_END (product, result, response.ToString (), null, onCompletionAction);
				}
			});

			return true;
		}

		return false;
	}
}
