using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all AMA classes.
/// </summary>
public abstract class AMASystem : MonoBehaviour
{
	//
	//	AMASystem Public Data
	//

	/// <summary>
	/// This must be set before Init and before any helper runs, because the helpers read
	/// settings.debugLogging.
	/// </summary>
	public AMAManager.Settings settings { get; set; }
	public bool isShowingBanner { get; private set; }
	public bool isLoadingBanner { get; private set; }

	//
	//	AMASystem Public Interface
	//

	// No member is abstract, since EditorAMA overrides none of them.
	public virtual void Init () {}
	public virtual bool LoadAndShowBanner (AMA.BannerPosition position, Action<bool> onCompletionAction) { return false; }
	public virtual bool RemoveBanner () { return false; }
	public virtual bool LoadInterstitial (Action<bool> onCompletionAction) { return false; }
	public virtual bool IsInterstitialLoaded () { return false; }
	public virtual bool ShowInterstitial (Action onCompletionAction) { return false; }

	//
	//	AMASystem Private Data
	//

	// The END helpers take no action, so each BEGIN keeps the one it was given.
	private Action<bool> bannerAction;
	private Action<bool> loadInterstitialAction;
	private Action showInterstitialAction;

	//
	//	AMASystem Protected Interface
	//

	protected void INIT () { if (settings.debugLogging) { Dbg.Log ("[AMASystem] INIT {0}", settings); } }

	protected void REMOVE_BANNER ()
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] REMOVE_BANNER"); }
		isShowingBanner = false;
	}

	protected void LOAD_AND_SHOW_BANNER_BEGIN (AMA.BannerPosition position, Action<bool> onCompletionAction)
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] LOAD_AND_SHOW_BANNER_BEGIN {0} hasAction={1}", position, onCompletionAction != null); }
		isLoadingBanner = true;
		bannerAction = onCompletionAction;
	}

	protected void LOAD_AND_SHOW_BANNER_END (bool success)
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] LOAD_AND_SHOW_BANNER_END success={0}", success); }
		// The flags are set before the callback runs, so the callback sees the banner's new state.
		Action<bool> action = bannerAction;
		bannerAction = null;
		isLoadingBanner = false;
		isShowingBanner = success;
		if (action != null) { action (success); }
	}

	protected void LOAD_INTERSTITIAL_BEGIN (Action<bool> onCompletionAction)
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] LOAD_INTERSTITIAL_BEGIN hasAction={0}", onCompletionAction != null); }
		loadInterstitialAction = onCompletionAction;
	}

	protected void LOAD_INTERSTITIAL_END (bool success)
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] LOAD_INTERSTITIAL_END success={0}", success); }
		Action<bool> action = loadInterstitialAction;
		loadInterstitialAction = null;
		if (action != null) { action (success); }
	}

	protected void SHOW_INTERSTITIAL_BEGIN (Action onCompletionAction)
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] SHOW_INTERSTITIAL_BEGIN hasAction={0}", onCompletionAction != null); }
		showInterstitialAction = onCompletionAction;
	}

	protected void SHOW_INTERSTITIAL_END ()
	{
		if (settings.debugLogging) { Dbg.Log ("[AMASystem] SHOW_INTERSTITIAL_END"); }
		Action action = showInterstitialAction;
		showInterstitialAction = null;
		if (action != null) { action (); }
	}
}
