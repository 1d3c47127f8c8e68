using System;
using IAP;
using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't sell anything.
/// </summary>
public class DummyIAP : IAPSystem
{
	//
	//	IAPSystem Public Interface
	//

	public override bool Request (string[] productIds, Action<bool, string, ProductList> onCompletionAction) { return false; }
	public override bool Purchase (Product product, Action<PurchaseResult, string, Transaction> onCompletionAction) { return false; }
}
