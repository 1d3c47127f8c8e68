/*
 * Caches interstitials, the more-apps page and rewarded videos through the Chartboost Android
 * plugin, and overrides no show method. Each Cache method starts only if its busy flag is clear
 * and nothing is cached yet. It then hooks a success handler and a failure handler onto the
 * matching ChartboostAndroidManager events and asks the plugin to cache. Whichever handler fires
 * first unhooks both and calls the END helper, which lowers the flag and reports to the caller.
 */
using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Concrete class that contains the caching code common to the platform-specific classes.
/// </summary>
public class CommonCB : CBSystem
{
	//
	//	CommonCB Private Data
	//

	// AndroidCB shows the more-apps page at this location, so it is cached at the same one.
	private const string moreAppsLocation = "None";

	//
	//	CBSystem Public Interface
	//

	public override bool IsInterstitialCached (string location)
	{
		return ChartboostAndroid.hasInterstitial (location);
	}

	public override bool CacheInterstitial (string location, Action<bool, string> onCompletionAction)
	{
		// One cache request runs at a time, so each result event belongs to the pending request.
		if (!isCachingInterstitial && !IsInterstitialCached (location))
		{
			CACHE_INTERSTITIAL_BEGIN (location);

			// Declared as null first so that both handlers can capture it; by the time either
			// event fires, it holds the unhook delegate.
			Action cleanUp = null;

			Action<string> cached = delegate (string loc)
			{
				// Unhooking before END means no later event can reach this request's callback a
				// second time.
				cleanUp ();
				CACHE_INTERSTITIAL_END (loc, true, onCompletionAction);
			};

			Action<string, string> failed = delegate (string loc, string error)
			{
				cleanUp ();
				CACHE_INTERSTITIAL_END (loc, false, onCompletionAction);
			};

			cleanUp = delegate ()
			{
				ChartboostAndroidManager.didCacheInterstitialEvent -= cached;
				ChartboostAndroidManager.didFailToLoadInterstitialEvent -= failed;
			};

			ChartboostAndroidManager.didCacheInterstitialEvent += cached;
			ChartboostAndroidManager.didFailToLoadInterstitialEvent += failed;

			// The handlers are hooked before this call, so a result raised during the call itself
			// is still caught.
			ChartboostAndroid.cacheInterstitial (location);

			// True only means the request started; the outcome arrives later through
			// onCompletionAction.
			return true;
		}

		// Reached when a request is already pending or the location is already cached; the
		// callback is never called in this case.
		return false;
	}

	public override bool IsMoreAppsCached ()
	{
		// Uses the fixed location, so cache checks and cache requests always refer to the same
		// more-apps slot.
		return ChartboostAndroid.hasMoreApps (moreAppsLocation);
	}

	public override bool CacheMoreApps (Action<bool> onCompletionAction)
	{
		if (!isCachingMoreApps && !IsMoreAppsCached ())
		{
			CACHE_MORE_APPS_BEGIN ();

			Action cleanUp = null;

			Action<string> cached = delegate (string loc)
			{
				cleanUp ();
				CACHE_MORE_APPS_END (true, onCompletionAction);
			};

			Action<string, string> failed = delegate (string loc, string error)
			{
				cleanUp ();
				CACHE_MORE_APPS_END (false, onCompletionAction);
			};

			cleanUp = delegate ()
			{
				ChartboostAndroidManager.didCacheMoreAppsEvent -= cached;
				ChartboostAndroidManager.didFailToLoadMoreAppsEvent -= failed;
			};

			ChartboostAndroidManager.didCacheMoreAppsEvent += cached;
			ChartboostAndroidManager.didFailToLoadMoreAppsEvent += failed;

			ChartboostAndroid.cacheMoreApps (moreAppsLocation);

			return true;
		}

		return false;
	}

	public override bool IsRewardedVideoCached (string location)
	{
		return ChartboostAndroid.hasRewardedVideo (location);
	}

	public override bool CacheRewardedVideo (string location, Action<bool, string> onCompletionAction)
	{
		// Follows the same pattern as interstitials, guarded by its own flag.
		if (!isCachingRewardedVideo && !IsRewardedVideoCached (location))
		{
			CACHE_REWARDED_VIDEO_BEGIN (location);

			Action cleanUp = null;

			Action<string> cached = delegate (string loc)
			{
				cleanUp ();
				CACHE_REWARDED_VIDEO_END (loc, true, onCompletionAction);
			};

			Action<string, string> failed = delegate (string loc, string error)
			{
				cleanUp ();
				CACHE_REWARDED_VIDEO_END (loc, false, onCompletionAction);
			};

			cleanUp = delegate ()
			{
				ChartboostAndroidManager.didCacheRewardedVideoEvent -= cached;
				ChartboostAndroidManager.didFailToLoadRewardedVideoEvent -= failed;
			};

			ChartboostAndroidManager.didCacheRewardedVideoEvent += cached;
			ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += failed;

			ChartboostAndroid.cacheRewardedVideo (location);

			return true;
		}

		return false;
	}
}
