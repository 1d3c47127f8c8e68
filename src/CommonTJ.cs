/*
 * Bridges TJSystem to the Prime31 Tapjoy plugin for the iOS and Android subclasses. Each
 * asynchronous call marks its start through a base-class BEGIN helper, hooks one-shot handlers
 * onto the plugin's static TapjoyManager events, then calls the plugin. The first matching event
 * reports through the END helper and unhooks every handler of that call. Only Init works until the
 * plugin's init-completed event reports success, because every other call checks isInitialised.
 */
using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Concrete class that contains code common to the platform-specific classes.
/// </summary>
public class CommonTJ : TJSystem
{
	//
	//	TJSystem Public Interface
	//

	public override bool RequestPlacement (string placement, Action<bool, string> onCompletionAction = null)
	{
		// Only one placement request may run at a time; a second call while one is pending returns
		// false.
		if (isInitialised && !this.isRequestingPlacement)
		{
			// Content that is already available is not requested again, and the call returns
			// false.
			if (!IsPlacementAvailable (placement))
			{
				REQUEST_PLACEMENT_BEGIN (placement);

				// cleanUp starts null so the handlers below can capture it; it is assigned before
				// they are subscribed, so it is set by the time either runs.
				Action cleanUp = null;
				
				Action<string> succeeded = delegate (string p)
				{
					// Success is reported as whether content is now available for the requested
					// placement, so a succeeded event can still reach the callback as false.
					bool available = Prime31.Tapjoy.isPlacementContentAvailable (placement);
					REQUEST_PLACEMENT_END (p, available, onCompletionAction);
					cleanUp ();
				};

				Action<string> failed = delegate (string p)
				{
					REQUEST_PLACEMENT_END (p, false, onCompletionAction);
					cleanUp ();
				};

				cleanUp = delegate ()
				{
					Prime31.TapjoyManager.requestDidSucceedEvent -= succeeded;
					Prime31.TapjoyManager.requestDidFailEvent -= failed;
				};

				Prime31.TapjoyManager.requestDidSucceedEvent += succeeded;
				Prime31.TapjoyManager.requestDidFailEvent += failed;

				Prime31.Tapjoy.requestPlacement (placement);

				return true;
			}
		}

		return false;
	}

	public override bool IsPlacementAvailable (string placement)
	{
		return isInitialised && Prime31.Tapjoy.isPlacementContentAvailable (placement);
	}

	public override bool ShowPlacement (string placement, Action<string> onCompletionAction = null)
	{
		if (isInitialised && IsPlacementAvailable (placement))
		{
			SHOW_PLACEMENT_BEGIN (placement);
		
			Action cleanUp = null;

			Action<string> closed = delegate (string s)
			{
				SHOW_PLACEMENT_END (s, onCompletionAction);
				cleanUp ();
			};

			cleanUp = delegate ()
			{
				Prime31.TapjoyManager.contentDidDisappearEvent -= closed;
			};
			
			Prime31.TapjoyManager.contentDidDisappearEvent += closed;
			
			Prime31.Tapjoy.showPlacementContent (placement);

			return true;
		}

		return false;
	}

	public override bool RequestCurrencyBalance ()
	{
		if (isInitialised && !isRequestingCurrencyBalance)
		{
			REQUEST_CURRENCY_BALANCE_BEGIN ();
			
			Action cleanUp = null;
			
			Action<string, int> succeeded = delegate (string currency, int amount)
			{
				REQUEST_CURRENCY_BALANCE_END (true, string.Empty, currency, amount);
				cleanUp ();
			};
			
			Action<string> failed = delegate (string error)
			{
				// A failure reports an empty currency name and an amount of 0.
				REQUEST_CURRENCY_BALANCE_END (false, error, string.Empty, 0);
				cleanUp ();
			};
			
			cleanUp = delegate ()
			{
				Prime31.TapjoyManager.currencyRequestSucceededEvent -= succeeded;
				Prime31.TapjoyManager.currencyRequestFailedEvent -= failed;
			};
			
			Prime31.TapjoyManager.currencyRequestSucceededEvent += succeeded;
			Prime31.TapjoyManager.currencyRequestFailedEvent += failed;
			
			Prime31.Tapjoy.getCurrencyBalance ();
			
			return true;
		}
		
		return false;
	}

	public override bool SpendCurrency (int amount)
	{
		// The outcome is reported only as a success flag on onCurrencySpent.
		if (isInitialised && !this.isSpendingCurrency)
		{
			SPEND_CURRENCY_BEGIN ();
			
			Action cleanUp = null;
			
			Action succeeded = delegate ()
			{
				SPEND_CURRENCY_END (true, string.Empty);
				cleanUp ();
			};
			
			Action<string> failed = delegate (string error)
			{
				SPEND_CURRENCY_END (false, error);
				cleanUp ();
			};
			
			cleanUp = delegate ()
			{
				Prime31.TapjoyManager.spendCurrencySucceededEvent -= succeeded;
				Prime31.TapjoyManager.spendCurrencyFailedEvent -= failed;
			};
			
			Prime31.TapjoyManager.spendCurrencySucceededEvent += succeeded;
			Prime31.TapjoyManager.spendCurrencyFailedEvent += failed;
			
			Prime31.Tapjoy.spendCurrency (amount);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Completes at once: it logs, forwards the action name and returns without waiting for any
	/// event.
	/// </summary>
	public override bool ActionComplete (string action)
	{
		if (isInitialised)
		{
			ACTION_COMPLETE (action);

			Prime31.Tapjoy.actionComplete (action);

			return true;
		}

		return false;
	}

	//
	//	TJSystem Private Interface
	//

	protected override void Init (TJManager.Config config)
	{
		INIT_BEGIN (config);

		// This handler is not removed by cleanUp, so earned-currency events keep being reported
		// after init completes.
		Prime31.TapjoyManager.currencyEarnedEvent += CurrencyEarned;

		Action cleanUp = null;

		Action<bool> initDone = delegate (bool success)
		{
			INIT_END (success);
			cleanUp ();
		};

		cleanUp = delegate ()
		{
			Prime31.TapjoyManager.tapjoyInitCompletedEvent -= initDone;
		};

		Prime31.TapjoyManager.tapjoyInitCompletedEvent += initDone;

		Prime31.Tapjoy.init (config.appId, config.showDefaultAlert, null);
		// Plugin debug output is switched off whatever config.debugLogging says; that flag only
		// controls the TJSystem log lines.
		Prime31.Tapjoy.setDebugEnabled (false);
	}

	private void CurrencyEarned (int amount)
	{
		CURRENCY_EARNED (amount);
	}
}
