// Stand-in for the Prime31 Tapjoy plugin's Tapjoy class: init, placements and a small currency ledger (credited
// when a placement closes, by what the host says its offers are worth), answered on a later frame through
// TapjoyManager's events.
using System.Collections.Generic;
using UnityEngine;
using Stubs;

namespace Prime31
{
	public static class Tapjoy
	{
		static bool initialised;
		static int balance;
		static readonly HashSet<string> available = new HashSet<string>();
		/// <summary>
		/// Not in the plugin: set by the host (--offer-wall-coins), what the offers the player completes
		/// while a placement is open are worth; credited to the ledger each time it closes.
		/// </summary>
		public static int stubOfferWallCoins;

		public static void init(string appId, bool showDefaultAlert, Dictionary<string, object> connectFlags)
		{
			Debug.Log("[Tapjoy] init " + appId);
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				initialised = true;
				Debug.Log("[Tapjoy] connected");
				TapjoyManager.RaiseInitCompleted(true);
			});
		}

		public static void setDebugEnabled(bool enabled)
		{
		}

		public static void requestPlacement(string placement)
		{
			Debug.Log("[Tapjoy] requestPlacement " + placement);
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				if (!initialised)
				{
					Debug.Log("[Tapjoy] request failed " + placement + ": not connected");
					TapjoyManager.RaiseRequestDidFail(placement);
					return;
				}
				available.Add(placement);
				TapjoyManager.RaiseRequestDidSucceed(placement);
			});
		}

		public static bool isPlacementContentAvailable(string placement)
		{
			return available.Contains(placement);
		}

		public static void showPlacementContent(string placement)
		{
			if (!available.Remove(placement))
			{
				Debug.Log("[Tapjoy] showPlacement " + placement + ": no content");
				return;
			}
			Debug.Log("[Tapjoy] showPlacement " + placement);
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				Debug.Log("[Tapjoy] placement closed " + placement);
				if (stubOfferWallCoins > 0)
				{
					int amount = stubOfferWallCoins;
					balance += amount;
					Debug.Log("[Tapjoy] awarded " + amount + ", balance " + balance);
					StubScheduler.AfterFrames(StubScheduler.Later, delegate { TapjoyManager.RaiseCurrencyEarned(amount); });
				}
				TapjoyManager.RaiseContentDidDisappear(placement);
			});
		}

		public static void getCurrencyBalance()
		{
			Debug.Log("[Tapjoy] getCurrencyBalance");
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				Debug.Log("[Tapjoy] balance " + balance);
				TapjoyManager.RaiseCurrencyRequestSucceeded("currency", balance);
			});
		}

		public static void spendCurrency(int amount)
		{
			Debug.Log("[Tapjoy] spendCurrency " + amount);
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				if (amount > balance)
				{
					Debug.Log("[Tapjoy] spend failed: balance " + balance);
					TapjoyManager.RaiseSpendCurrencyFailed("Balance too low");
					return;
				}
				balance -= amount;
				Debug.Log("[Tapjoy] spent " + amount + ", balance " + balance);
				TapjoyManager.RaiseSpendCurrencySucceeded();
			});
		}

		public static void actionComplete(string action)
		{
			Debug.Log("[Tapjoy] actionComplete " + action);
		}

		internal static void StubReset()
		{
			initialised = false;
			balance = 0;
			available.Clear();
			TapjoyManager.StubReset();
		}
	}
}
