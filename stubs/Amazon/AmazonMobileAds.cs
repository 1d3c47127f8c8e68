// Stand-in for the Amazon Mobile Ads plugin for Unity (namespace com.amazon.mas.cpt.ads), with the type
// and member names CommonAMA uses: banners and interstitials load on a later frame and raise the loaded
// listeners; a shown interstitial is dismissed a moment later.
using UnityEngine;
using Stubs;

namespace com.amazon.mas.cpt.ads
{
	public enum AdType { Banner, Interstitial }
	public enum Dock { Top, Bottom }
	public enum HorizontalAlign { Center }
	public enum AdFit { ExactAdFit }

	public class Ad
	{
		public AdType AdType { get; set; }
	}

	public class AdPosition
	{
	}

	public class Placement
	{
		public Dock Dock { get; set; }
		public HorizontalAlign HorizontalAlign { get; set; }
		public AdFit AdFit { get; set; }
	}

	public class ApplicationKey { public string StringValue { get; set; } }
	public class ShouldEnable { public bool BooleanValue { get; set; } }
	public class LoadingStarted { public bool BooleanValue { get; set; } }
	public class IsInterstitialAdReady { public bool BooleanValue { get; set; } }
	public class AdShown { public bool BooleanValue { get; set; } }

	public delegate void AdLoadedDelegate(Ad ad);
	public delegate void AdFailedToLoadDelegate(Ad ad);
	public delegate void AdDismissedDelegate(Ad ad);
	public delegate void AdCollapsedDelegate(Ad ad);
	public delegate void AdExpandedDelegate(Ad ad);
	public delegate void AdResizedDelegate(AdPosition position);

	public class AmazonMobileAdsImpl
	{
		static AmazonMobileAdsImpl instance = new AmazonMobileAdsImpl();
		public static AmazonMobileAdsImpl Instance { get { return instance; } }

		AdLoadedDelegate loaded;
		AdFailedToLoadDelegate failedToLoad;
		AdDismissedDelegate dismissed;
		AdCollapsedDelegate collapsed;
		AdExpandedDelegate expanded;
		AdResizedDelegate resized;
		Ad interstitial;
		bool interstitialReady;

		public void SetApplicationKey(ApplicationKey key) { Debug.Log("[AmazonAds] SetApplicationKey " + key.StringValue); }
		/// <summary>
		/// EnableLogging and EnableGeoLocation ignore their argument in this stub, while the real
		/// plugin passes the setting on to the native SDK.
		/// </summary>
		public void EnableLogging(ShouldEnable enable) { }
		public void EnableTesting(ShouldEnable enable) { Debug.Log("[AmazonAds] EnableTesting " + enable.BooleanValue); }
		public void EnableGeoLocation(ShouldEnable enable) { }

		public void AddAdLoadedListener(AdLoadedDelegate listener) { loaded += listener; }
		public void RemoveAdLoadedListener(AdLoadedDelegate listener) { loaded -= listener; }
		/// <summary>
		/// Every load in this stub succeeds, so failed-to-load listeners are stored but never
		/// called; the real plugin calls them when an ad fails to load.
		/// </summary>
		public void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener) { failedToLoad += listener; }
		public void RemoveAdFailedToLoadListener(AdFailedToLoadDelegate listener) { failedToLoad -= listener; }
		public void AddAdDismissedListener(AdDismissedDelegate listener) { dismissed += listener; }
		public void RemoveAdDismissedListener(AdDismissedDelegate listener) { dismissed -= listener; }
		/// <summary>
		/// Collapsed, expanded and resized listeners are stored but never raised in this stub,
		/// while the real plugin raises them as the banner changes.
		/// </summary>
		public void AddAdCollapsedListener(AdCollapsedDelegate listener) { collapsed += listener; }
		public void AddAdExpandedListener(AdExpandedDelegate listener) { expanded += listener; }
		public void AddAdResizedListener(AdResizedDelegate listener) { resized += listener; }

		public Ad CreateFloatingBannerAd(Placement placement)
		{
			return new Ad { AdType = AdType.Banner };
		}

		public void LoadAndShowFloatingBannerAd(Ad ad)
		{
			Debug.Log("[AmazonAds] load banner");
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				Debug.Log("[AmazonAds] banner shown");
				if (loaded != null) loaded(ad);
			});
		}

		public void CloseFloatingBannerAd(Ad ad)
		{
			Debug.Log("[AmazonAds] banner closed");
		}

		public Ad CreateInterstitialAd()
		{
			interstitial = new Ad { AdType = AdType.Interstitial };
			interstitialReady = false;
			return interstitial;
		}

		public LoadingStarted LoadInterstitialAd()
		{
			Ad ad = interstitial;
			if (ad == null) return new LoadingStarted { BooleanValue = false };
			Debug.Log("[AmazonAds] load interstitial");
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				if (ad != interstitial) return;
				interstitialReady = true;
				Debug.Log("[AmazonAds] interstitial loaded");
				if (loaded != null) loaded(ad);
			});
			return new LoadingStarted { BooleanValue = true };
		}

		public IsInterstitialAdReady IsInterstitialAdReady()
		{
			return new IsInterstitialAdReady { BooleanValue = interstitialReady };
		}

		public AdShown ShowInterstitialAd()
		{
			if (!interstitialReady) return new AdShown { BooleanValue = false };
			Ad ad = interstitial;
			interstitialReady = false;
			interstitial = null;
			Debug.Log("[AmazonAds] show interstitial");
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				Debug.Log("[AmazonAds] interstitial dismissed");
				if (dismissed != null) dismissed(ad);
			});
			return new AdShown { BooleanValue = true };
		}

		internal static void StubReset()
		{
			instance = new AmazonMobileAdsImpl();
		}
	}
}
