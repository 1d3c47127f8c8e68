/*
 * No-op ad system. Init does nothing, and every request returns false without calling its
 * completion callback, so callers never see a banner or an interstitial.
 */
using System;

public class DummyAMA : AMASystem
{
	public override void Init() { }
	public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction) { return false; }
	public override bool RemoveBanner() { return false; }
	public override bool LoadInterstitial(Action<bool> onCompletionAction) { return false; }
	public override bool IsInterstitialLoaded() { return false; }
	public override bool ShowInterstitial(Action onCompletionAction) { return false; }
}
