/*
 * Base class for the Tapjoy systems: its public operations return false unless overridden, and
 * subclasses drive shared state through the protected BEGIN and END helpers. A BEGIN helper sets a
 * busy flag, and for placements the placement name; its END helper clears them and then calls the
 * per-call callback or a static event. Every helper reads config.debugLogging, so config must be
 * set before any of them runs; TJManager sets it only for platforms that are not disabled. The
 * public Init hands the stored config to the protected Init overload, which subclasses override.
 */
using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all TJ classes.
/// </summary>
public abstract class TJSystem : MonoBehaviour
{
	//
	//	TJSystem Public Data
	//

	// Convenient shortcut for EditorTJ custom Editor to improve UI.
	public bool isDummy { get { return this.GetType () == typeof (DummyTJ); } }
	
	//
	//	TJSystem Public Interface
	//

	public static event Action<string> onPlacementClosed;
	/// <summary>
	/// These events are static, so a subscriber hears results from every TJSystem instance.
	/// </summary>
	public static event Action<bool, string, int> onCurrencyBalanceReceived;
	public static event Action<int> onCurrencyEarned;
	public static event Action<bool> onCurrencySpent;
	
	public TJManager.Config config { get; set; }
	/// <summary>
	/// Set only by INIT_END, so it follows the success flag of the most recent init.
	/// </summary>
	public bool isInitialised { get; private set; }
	public bool isRequestingPlacement { get; private set; }
	/// <summary>
	/// These flags are set by BEGIN helpers and cleared by END helpers; CommonTJ uses some of them
	/// to refuse overlapping calls.
	/// </summary>
	public bool isShowingPlacement { get; private set; }
	public bool isRequestingCurrencyBalance { get; private set; }
	public bool isSpendingCurrency { get; private set; }
	public string placementBeingRequested { get; private set; }
	public string placementBeingShown { get; private set; }

	public virtual void Init () { Init (this.config); }
	public virtual bool RequestPlacement (string placement, Action<bool, string> onCompletionAction = null) { return false; }
	public virtual bool IsPlacementAvailable (string placement) { return false; }
	public virtual bool ShowPlacement (string placement, Action<string> onCompletionAction = null) { return false; }
	public virtual bool RequestCurrencyBalance () { return false; }
	public virtual bool SpendCurrency (int amount) { return false; }
	public virtual bool ActionComplete (string action) { return false; }
	
	//
	//	TJSystem Protected Interface
	//
	
	protected virtual void Init (TJManager.Config config) {}

	protected void INIT_BEGIN (TJManager.Config config) { if (config.debugLogging) { Dbg.Log ("[TJSystem] INIT_BEGIN"); } }
	/// <summary>
	/// Unlike INIT_BEGIN, this reads the config property rather than a parameter.
	/// </summary>
	protected void INIT_END (bool success) { if (config.debugLogging) { Dbg.Log ("[TJSystem] INIT_END success={0}", success); } isInitialised = success; }

	protected void REQUEST_PLACEMENT_BEGIN (string placement)
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] REQUEST_PLACEMENT_BEGIN \"{0}\"", placement); }
		isRequestingPlacement = true;
		placementBeingRequested = placement;
	}

	protected void REQUEST_PLACEMENT_END (string placement, bool success, Action<bool, string> onCompletionAction = null)
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] REQUEST_PLACEMENT_END \"{0}\" success={1} hasAction={2}", placement, success, onCompletionAction != null); }
		// State is cleared before the callback runs, so the callback may start a new request
		// without being refused as busy.
		isRequestingPlacement = false;
		placementBeingRequested = null;
		if (onCompletionAction != null) { onCompletionAction (success, placement); }
	}

	protected void SHOW_PLACEMENT_BEGIN (string placement)
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] SHOW_PLACEMENT_BEGIN \"{0}\"", placement); }
		isShowingPlacement = true;
		placementBeingShown = placement;
	}

	protected void SHOW_PLACEMENT_END (string placement, Action<string> onCompletionAction = null)
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] SHOW_PLACEMENT_END \"{0}\" hasAction={1}", placement, onCompletionAction != null); }
		isShowingPlacement = false;
		placementBeingShown = null;
		// The per-call callback runs before the static onPlacementClosed event.
		if (onCompletionAction != null) { onCompletionAction (placement); }
		if (onPlacementClosed != null) { onPlacementClosed (placement); }
	}

	protected void REQUEST_CURRENCY_BALANCE_BEGIN ()
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] REQUEST_CURRENCY_BALANCE_BEGIN"); }
		isRequestingCurrencyBalance = true;
	}

	protected void REQUEST_CURRENCY_BALANCE_END (bool success, string error, string currency, int amount)
	{
		// The error text is neither logged nor passed on; listeners receive only success, currency
		// and amount.
		if (config.debugLogging) { Dbg.Log ("[TJSystem] REQUEST_CURRENCY_BALANCE_END success={0} currency=\"{1}\" amount={2}", success, currency, amount); }
		isRequestingCurrencyBalance = false;
		if (onCurrencyBalanceReceived != null) { onCurrencyBalanceReceived (success, currency, amount); }
	}

	protected void SPEND_CURRENCY_BEGIN ()
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] SPEND_CURRENCY_BEGIN"); }
		isSpendingCurrency = true;
	}
	
	protected void SPEND_CURRENCY_END (bool success, string error)
	{
		if (config.debugLogging) { Dbg.Log ("[TJSystem] SPEND_CURRENCY_END success={0}", success); }
		isSpendingCurrency = false;
		if (onCurrencySpent != null) { onCurrencySpent (success); }
	}

	protected void CURRENCY_EARNED (int amount)
	{
		// No busy flag is touched; each earned amount goes straight to onCurrencyEarned.
		if (config.debugLogging) { Dbg.Log ("[TJSystem] CURRENCY_EARNED amount={0}", amount); }
		if (onCurrencyEarned != null) { onCurrencyEarned (amount); }
	}

	protected void ACTION_COMPLETE (string action)
	{
		// Only logs; no state changes and no event is raised.
		if (config.debugLogging) { Dbg.Log ("[TJSystem] ACTION_COMPLETE \"{0}\"", action); }
	}
}
