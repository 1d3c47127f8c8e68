/*
 * Drives the Amazon Mobile Ads singleton for banners and interstitials. Init pushes settings to
 * the SDK: the key, logging, test ads and geolocation. Each load or show call starts a coroutine
 * that calls its BEGIN hook and adds listeners filtered by ad type. It then polls a local done
 * flag every frame. A listener calls the END hook and sets the flag, and the coroutine then
 * removes its listeners. The banner field holds the current floating banner until RemoveBanner
 * closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using com.amazon.mas.cpt.ads;

public abstract class CommonAMA : AMASystem
{
	/// <summary>
	/// banner is null when no floating banner is up; interstitial is replaced on each new load.
	/// </summary>
	Ad banner, interstitial;

	void Start()
	{
	}

	public override void Init()
	{
		INIT();
		
		var appKey = new ApplicationKey();
		appKey.StringValue = settings.key;
		AmazonMobileAdsImpl.Instance.SetApplicationKey(appKey);

		var enableLogging = new ShouldEnable();
		// Logging needs both the setting and a debug build, so a release build with amazonLogging
		// true still logs nothing.
		enableLogging.BooleanValue = settings.amazonLogging && Debug.isDebugBuild;
		AmazonMobileAdsImpl.Instance.EnableLogging(enableLogging);

		var enableTesting = new ShouldEnable();
		enableTesting.BooleanValue = settings.testAds;
		AmazonMobileAdsImpl.Instance.EnableTesting(enableTesting);

		var enableGeoLocation = new ShouldEnable();
		enableGeoLocation.BooleanValue = settings.locationEnabled;
		AmazonMobileAdsImpl.Instance.EnableGeoLocation(enableGeoLocation);
		
		// These listeners are empty, so events do nothing here unless a coroutine has added its
		// own listener.
		AmazonMobileAdsImpl.Instance.AddAdLoadedListener(delegate(Ad ad)
		{
		});
		AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(delegate(Ad ad)
		{
		});
		AmazonMobileAdsImpl.Instance.AddAdDismissedListener(delegate(Ad ad)
		{
		});
		AmazonMobileAdsImpl.Instance.AddAdCollapsedListener(delegate(Ad ad)
		{
		});
		AmazonMobileAdsImpl.Instance.AddAdExpandedListener(delegate(Ad ad)
		{
		});
		AmazonMobileAdsImpl.Instance.AddAdResizedListener(delegate(AdPosition pos)
		{
		});
	}

	public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
	{
		// This always returns true; a failed load is reported later through
		// LOAD_AND_SHOW_BANNER_END(false).
		StartCoroutine(LoadAndShowBannerCR(position, onCompletionAction));
		
		return true;
	}

	public override bool RemoveBanner()
	{
		// StartCoroutine runs the banner coroutine up to its first yield, which includes creating
		// the banner, so banner is already set once LoadAndShowBanner returns.
		if (banner != null)
		{
			REMOVE_BANNER();
			AmazonMobileAdsImpl.Instance.CloseFloatingBannerAd(banner);
			banner = null;
			return true;
		}
		else return false;
	}

	public override bool LoadInterstitial(Action<bool> onCompletionAction)
	{
		// If an interstitial is already ready, this returns false and neither starts a load nor
		// calls the callback.
		if (!IsInterstitialLoaded())
		{
			interstitial = AmazonMobileAdsImpl.Instance.CreateInterstitialAd();
			if (interstitial == null) return false;
			
			LoadingStarted ack = AmazonMobileAdsImpl.Instance.LoadInterstitialAd();
			// The wait coroutine starts only after the SDK reports that loading has begun.
			if (ack.BooleanValue)
			{
				StartCoroutine(LoadInterstitialCR(onCompletionAction));
				
				return true;
			}
			return false;
		}
		return false;
	}

	public override bool IsInterstitialLoaded()
	{
		return AmazonMobileAdsImpl.Instance.IsInterstitialAdReady().BooleanValue;
	}

	public override bool ShowInterstitial(Action onCompletionAction)
	{
		if (IsInterstitialLoaded())
		{
			AdShown shown = AmazonMobileAdsImpl.Instance.ShowInterstitialAd();
			if (shown.BooleanValue)
			{
				StartCoroutine(ShowInterstitialCR(onCompletionAction));
				return true;
			}
			return false;
		}
		return false;
	}

	IEnumerator LoadAndShowBannerCR(AMA.BannerPosition position, Action<bool> onCompletionAction)
	{
		LOAD_AND_SHOW_BANNER_BEGIN(position, onCompletionAction);
		
		// Wait for banner event
		bool done = false;
		// The ad type filter keeps interstitial events from ending the banner wait.
		AdLoadedDelegate loaded = delegate(Ad obj) { if (obj.AdType == AdType.Banner) { LOAD_AND_SHOW_BANNER_END(true); done = true; } };
		AdFailedToLoadDelegate failed = delegate(Ad obj) { if (obj.AdType == AdType.Banner) { LOAD_AND_SHOW_BANNER_END(false); done = true; } };

		// Add listeners
		AmazonMobileAdsImpl.Instance.AddAdLoadedListener(loaded);
		AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(failed);

		// Create and show ad
		Placement place = new Placement();
		// Any position other than Bottom docks the banner at the top.
		place.Dock = position == AMA.BannerPosition.Bottom ? Dock.Bottom : Dock.Top;
		place.HorizontalAlign = HorizontalAlign.Center;
		place.AdFit = AdFit.ExactAdFit;
		banner = AmazonMobileAdsImpl.Instance.CreateFloatingBannerAd(place);
		AmazonMobileAdsImpl.Instance.LoadAndShowFloatingBannerAd(banner);

		// Wait for completion
		while (!done) yield return null;

		// Remove listeners
		AmazonMobileAdsImpl.Instance.RemoveAdLoadedListener(loaded);
		// Listeners are removed only after a load or failure event for a banner has arrived.
		AmazonMobileAdsImpl.Instance.RemoveAdFailedToLoadListener(failed);
	}

	IEnumerator LoadInterstitialCR(Action<bool> onCompletionAction)
	{
		LOAD_INTERSTITIAL_BEGIN(onCompletionAction);
		
		// Wait for interstitial event
		bool done = false;
		AdLoadedDelegate loaded = delegate(Ad obj) { if (obj.AdType == AdType.Interstitial) { LOAD_INTERSTITIAL_END(true); done = true; } };
		AdFailedToLoadDelegate failed = delegate(Ad obj) { if (obj.AdType == AdType.Interstitial) { LOAD_INTERSTITIAL_END(false); done = true; } };

		// Add listeners
		AmazonMobileAdsImpl.Instance.AddAdLoadedListener(loaded);
		AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(failed);
		
		while (!done) yield return null;

		// Remove listeners
		AmazonMobileAdsImpl.Instance.RemoveAdLoadedListener(loaded);
		AmazonMobileAdsImpl.Instance.RemoveAdFailedToLoadListener(failed);
	}

	IEnumerator ShowInterstitialCR(Action onCompletionAction)
	{
		SHOW_INTERSTITIAL_BEGIN(onCompletionAction);

		// Wait for interstitial event
		bool done = false;
		// Only a dismissal ends the show wait; nothing else calls SHOW_INTERSTITIAL_END.
		AdDismissedDelegate dismissed = delegate(Ad obj) { if (obj.AdType == AdType.Interstitial) { SHOW_INTERSTITIAL_END(); done = true; } };
		AmazonMobileAdsImpl.Instance.AddAdDismissedListener(dismissed);
		
		while (!done) yield return null;

		// Remove listeners
		AmazonMobileAdsImpl.Instance.RemoveAdDismissedListener(dismissed);
	}
}
