// Stand-in for the Prime31 Chartboost plugin for Android (ChartboostAndroid): caches interstitials, the
// more-apps page and rewarded videos by location on a later frame, shows interstitials and the more-apps
// page, and closes them a moment later, raising ChartboostAndroidManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;
using Stubs;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		static readonly HashSet<string> interstitials = new HashSet<string>();
		static readonly HashSet<string> moreApps = new HashSet<string>();
		static readonly HashSet<string> rewardedVideos = new HashSet<string>();

		/// <summary>
		/// Only the app id is logged; the signature and the first-session flag have no effect in
		/// this stub.
		/// </summary>
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			Debug.Log("[Chartboost] init " + appId);
		}

		public static void cacheInterstitial(string location)
		{
			Cache("interstitial", interstitials, location, ChartboostAndroidManager.RaiseDidCacheInterstitial);
		}

		public static bool hasInterstitial(string location)
		{
			return interstitials.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			Show("interstitial", interstitials, location, delegate
			{
				ChartboostAndroidManager.RaiseDidFinishInterstitial(location, "dismiss");
				ChartboostAndroidManager.RaiseDidFinishInterstitial(location, "close");
			});
		}

		public static void cacheMoreApps(string location)
		{
			Cache("more apps", moreApps, location, ChartboostAndroidManager.RaiseDidCacheMoreApps);
		}

		public static bool hasMoreApps(string location)
		{
			return moreApps.Contains(location);
		}

		public static void showMoreApps(string location)
		{
			Show("more apps", moreApps, location, delegate
			{
				ChartboostAndroidManager.RaiseDidFinishMoreApps(location, "dismiss");
				ChartboostAndroidManager.RaiseDidFinishMoreApps(location, "close");
			});
		}

		public static void cacheRewardedVideo(string location)
		{
			Cache("rewarded video", rewardedVideos, location, ChartboostAndroidManager.RaiseDidCacheRewardedVideo);
		}

		public static bool hasRewardedVideo(string location)
		{
			return rewardedVideos.Contains(location);
		}

		static void Cache(string kind, HashSet<string> cached, string location, Action<string> didCache)
		{
			Debug.Log("[Chartboost] cache " + kind + " " + location);
			// Every cache request succeeds a couple of frames later; the real service can fail to
			// load an ad, which this stub never reports.
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				cached.Add(location);
				didCache(location);
			});
		}

		// An uncached location is fetched and shown all the same, as the service does.
		static void Show(string kind, HashSet<string> cached, string location, Action closed)
		{
			cached.Remove(location);
			Debug.Log("[Chartboost] show " + kind + " " + location);
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				Debug.Log("[Chartboost] closed " + kind + " " + location);
				closed();
			});
		}

		internal static void StubReset()
		{
			interstitials.Clear();
			moreApps.Clear();
			rewardedVideos.Clear();
			ChartboostAndroidManager.StubReset();
		}
	}
}
