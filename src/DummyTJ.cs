using System;
using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't use the Tapjoy SDK.
/// </summary>
public class DummyTJ : TJSystem
{
	//
	//	TJSystem Public Interface
	//
	
	public override bool RequestPlacement (string placement, Action<bool, string> onCompletionAction = null) { return false; }
	/// <summary>
	/// Every call reports failure, so callers follow the same path as when the service is not
	/// initialised.
	/// </summary>
	public override bool IsPlacementAvailable (string placement) { return false; }
	public override bool ShowPlacement (string placement, Action<string> onCompletionAction = null) { return false; }
	public override bool RequestCurrencyBalance () { return false; }
	public override bool SpendCurrency (int amount) { return false; }
	public override bool ActionComplete (string action) { return false; }

	//
	//	TJSystem Protected Interface
	//

	protected override void Init (TJManager.Config config)
	{
	}
}
