// Stand-in for the Prime31 Chartboost plugin for Android's ChartboostAndroidManager: cache events for
// interstitials, the more-apps page and rewarded videos (their fail-to-load events are there for the
// callers but never raised), and finish events for interstitials and the more-apps page. The finish
// events carry the location and the reason ("dismiss" or "close").
using System;

namespace Prime31
{
	public static class ChartboostAndroidManager
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToLoadInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;

		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToLoadMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;

		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;

		internal static void RaiseDidCacheInterstitial(string location) { if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location); }
		internal static void RaiseDidFinishInterstitial(string location, string reason) { if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, reason); }

		internal static void RaiseDidCacheMoreApps(string location) { if (didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(location); }
		internal static void RaiseDidFinishMoreApps(string location, string reason) { if (didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(location, reason); }

		internal static void RaiseDidCacheRewardedVideo(string location) { if (didCacheRewardedVideoEvent != null) didCacheRewardedVideoEvent(location); }

		internal static void StubReset()
		{
			didCacheInterstitialEvent = null;
			didFinishInterstitialEvent = null;
			didCacheMoreAppsEvent = null;
			didFinishMoreAppsEvent = null;
			didCacheRewardedVideoEvent = null;
		}
	}
}
