// Stand-in for the Prime31 Tapjoy plugin's TapjoyManager: the events CommonTJ listens to, raised by the
// Tapjoy stand-in.
using System;

namespace Prime31
{
	public static class TapjoyManager
	{
		public static event Action<bool> tapjoyInitCompletedEvent;
		public static event Action<string> requestDidSucceedEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<string> contentDidDisappearEvent;
		public static event Action<string, int> currencyRequestSucceededEvent;
		/// <summary>
		/// No Raise method exists for this event, so it never fires here, whereas the plugin raises
		/// it when a balance request fails.
		/// </summary>
		public static event Action<string> currencyRequestFailedEvent;
		public static event Action spendCurrencySucceededEvent;
		public static event Action<string> spendCurrencyFailedEvent;
		public static event Action<int> currencyEarnedEvent;

		internal static void RaiseInitCompleted(bool success) { if (tapjoyInitCompletedEvent != null) tapjoyInitCompletedEvent(success); }
		internal static void RaiseRequestDidSucceed(string placement) { if (requestDidSucceedEvent != null) requestDidSucceedEvent(placement); }
		internal static void RaiseRequestDidFail(string placement) { if (requestDidFailEvent != null) requestDidFailEvent(placement); }
		internal static void RaiseContentDidDisappear(string placement) { if (contentDidDisappearEvent != null) contentDidDisappearEvent(placement); }
		internal static void RaiseCurrencyRequestSucceeded(string currency, int amount) { if (currencyRequestSucceededEvent != null) currencyRequestSucceededEvent(currency, amount); }
		internal static void RaiseSpendCurrencySucceeded() { if (spendCurrencySucceededEvent != null) spendCurrencySucceededEvent(); }
		internal static void RaiseSpendCurrencyFailed(string error) { if (spendCurrencyFailedEvent != null) spendCurrencyFailedEvent(error); }
		internal static void RaiseCurrencyEarned(int amount) { if (currencyEarnedEvent != null) currencyEarnedEvent(amount); }

		internal static void StubReset()
		{
			tapjoyInitCompletedEvent = null;
			requestDidSucceedEvent = null;
			requestDidFailEvent = null;
			contentDidDisappearEvent = null;
			currencyRequestSucceededEvent = null;
			spendCurrencySucceededEvent = null;
			spendCurrencyFailedEvent = null;
			currencyEarnedEvent = null;
		}
	}
}
