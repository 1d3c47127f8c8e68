// Stand-in for the Prime31 Chartboost plugin for Android's ChartboostAndroidManager: cache, dismiss,
// close and finish events for interstitials, the more-apps page and rewarded videos. The finish
// events carry the location and the reason ("dismiss" or "close").
using System;

namespace Prime31
{
	public static class ChartboostAndroidManager
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToLoadInterstitialEvent;
		public static event Action<string> didDismissInterstitialEvent;
		public static event Action<string> didCloseInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;

		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToLoadMoreAppsEvent;
		public static event Action<string> didDismissMoreAppsEvent;
		public static event Action<string> didCloseMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;

		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
		public static event Action<string> didDismissRewardedVideoEvent;
		public static event Action<string> didCloseRewardedVideoEvent;
		public static event Action<string, int> didCompleteRewardedVideoEvent;

		internal static void RaiseDidCacheInterstitial(string location) { if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location); }
		internal static void RaiseDidDismissInterstitial(string location)
		{
			if (didDismissInterstitialEvent != null) didDismissInterstitialEvent(location);
			if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, "dismiss");
		}
		internal static void RaiseDidCloseInterstitial(string location)
		{
			if (didCloseInterstitialEvent != null) didCloseInterstitialEvent(location);
			if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, "close");
		}

		internal static void RaiseDidCacheMoreApps(string location) { if (didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(location); }
		internal static void RaiseDidDismissMoreApps(string location)
		{
			if (didDismissMoreAppsEvent != null) didDismissMoreAppsEvent(location);
			if (didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(location, "dismiss");
		}
		internal static void RaiseDidCloseMoreApps(string location)
		{
			if (didCloseMoreAppsEvent != null) didCloseMoreAppsEvent(location);
			if (didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(location, "close");
		}

		internal static void RaiseDidCacheRewardedVideo(string location) { if (didCacheRewardedVideoEvent != null) didCacheRewardedVideoEvent(location); }

		internal static void StubReset()
		{
			didCacheInterstitialEvent = null;
			didDismissInterstitialEvent = null;
			didCloseInterstitialEvent = null;
			didFinishInterstitialEvent = null;
			didCacheMoreAppsEvent = null;
			didDismissMoreAppsEvent = null;
			didCloseMoreAppsEvent = null;
			didFinishMoreAppsEvent = null;
			didCacheRewardedVideoEvent = null;
			didDismissRewardedVideoEvent = null;
			didCloseRewardedVideoEvent = null;
			didCompleteRewardedVideoEvent = null;
		}
	}
}
