/*
 * Base type for Chartboost ad systems, with virtual members that return false or do nothing, so a
 * subclass overriding none of them acts as if no ads exist. Subclasses wrap each asynchronous step
 * in a BEGIN/END helper pair. A cache BEGIN raises a busy flag that the matching END lowers before
 * calling the caller's action. A show BEGIN stores the caller's action in a field that the
 * matching END takes, clears and runs once. Each helper logs through Dbg while
 * CBManager.config.debugLogging is set.
 */
using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all CB classes.
/// </summary>
public abstract class CBSystem : MonoBehaviour
{
	//
	//	CBSystem Public Data
	//

	// Convenient shortcut for ChartboostAssistant, which caches nothing for the dummy.
	public bool isDummy { get { return this.GetType () == typeof (DummyCB); } }

	/// <summary>
	/// Raised by CACHE_INTERSTITIAL_BEGIN and lowered by its END. It is one flag for every
	/// location, so while any location is caching, CommonCB refuses a cache request for any other.
	/// </summary>
	public bool isCachingInterstitial { get; private set; }
	public bool isCachingMoreApps { get; private set; }
	public bool isCachingRewardedVideo { get; private set; }

	//
	//	CBSystem Public Interface
	//

	public virtual void Init (string appId, string appSignature) {}
	/// <summary>
	/// The base versions report nothing cached and refuse every request, returning false without
	/// ever calling the action.
	/// </summary>
	public virtual bool IsInterstitialCached (string location) { return false; }
	public virtual bool CacheInterstitial (string location, Action<bool, string> onCompletionAction) { return false; }
	public virtual bool ShowInterstitial (string location, Action onCompletionAction) { return false; }
	public virtual bool IsMoreAppsCached () { return false; }
	public virtual bool CacheMoreApps (Action<bool> onCompletionAction) { return false; }
	public virtual void ShowMoreApps (Action onCompletionAction) {}
	public virtual bool IsRewardedVideoCached (string location) { return false; }
	public virtual bool CacheRewardedVideo (string location, Action<bool, string> onCompletionAction) { return false; }

	//
	//	CBSystem Private Data
	//

	// The SHOW END helpers take no action, so BEGIN keeps the one it was given.
	private Action interstitialShownAction;
	/// <summary>
	/// Each SHOW_MORE_APPS_BEGIN overwrites this, so if two BEGINs come before an END, only the
	/// later action runs.
	/// </summary>
	private Action moreAppsShownAction;

	//
	//	CBSystem Protected Interface
	//

	/// <summary>
	/// Every helper reads CBManager.config, which is null for DummyCB, so DummyCB must never call
	/// them.
	/// </summary>
	protected void INIT (string appId, string appSignature) { if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] INIT \"{0}\" \"{1}\"", appId, appSignature); } }

	protected void CACHE_INTERSTITIAL_BEGIN (string location)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_INTERSTITIAL_BEGIN \"{0}\"", location); }
		// CommonCB checks this flag before starting a request, so it must stay set until the END
		// helper runs.
		isCachingInterstitial = true;
	}

	protected void CACHE_INTERSTITIAL_END (string location, bool success, Action<bool, string> onCompletionAction)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_INTERSTITIAL_END \"{0}\" success={1}", location, success); }
		// The busy flag is cleared before the callback runs, so the callback may cache again.
		isCachingInterstitial = false;
		// The location handed back is whatever the END caller passes; in CommonCB that is the
		// location carried by the plugin's event.
		if (onCompletionAction != null) { onCompletionAction (success, location); }
	}

	protected void SHOW_INTERSTITIAL_BEGIN (string location, Action onCompletionAction)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] SHOW_INTERSTITIAL_BEGIN \"{0}\" hasAction={1}", location, onCompletionAction != null); }
		interstitialShownAction = onCompletionAction;
	}

	protected void SHOW_INTERSTITIAL_END ()
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] SHOW_INTERSTITIAL_END"); }
		// Taking the action and clearing the field before invoking it means it runs at most once.
		// A callback that begins another show can also store its new action without it being
		// wiped.
		Action action = interstitialShownAction;
		interstitialShownAction = null;
		if (action != null) { action (); }
	}

	protected void CACHE_MORE_APPS_BEGIN ()
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_MORE_APPS_BEGIN"); }
		isCachingMoreApps = true;
	}

	protected void CACHE_MORE_APPS_END (bool success, Action<bool> onCompletionAction)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_MORE_APPS_END success={0}", success); }
		// As with interstitials, the flag is lowered first, so the callback may start another
		// more-apps cache.
		isCachingMoreApps = false;
		if (onCompletionAction != null) { onCompletionAction (success); }
	}

	protected void SHOW_MORE_APPS_BEGIN (Action onCompletionAction)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] SHOW_MORE_APPS_BEGIN hasAction={0}", onCompletionAction != null); }
		moreAppsShownAction = onCompletionAction;
	}

	protected void SHOW_MORE_APPS_END ()
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] SHOW_MORE_APPS_END"); }
		Action action = moreAppsShownAction;
		moreAppsShownAction = null;
		if (action != null) { action (); }
	}

	protected void CACHE_REWARDED_VIDEO_BEGIN (string location)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_REWARDED_VIDEO_BEGIN \"{0}\"", location); }
		// Separate from the interstitial flag, so a rewarded video and an interstitial can be
		// caching at the same time.
		isCachingRewardedVideo = true;
	}

	protected void CACHE_REWARDED_VIDEO_END (string location, bool success, Action<bool, string> onCompletionAction)
	{
		if (CBManager.config.debugLogging) { Dbg.Log ("[CBSystem] CACHE_REWARDED_VIDEO_END \"{0}\" success={1}", location, success); }
		isCachingRewardedVideo = false;
		if (onCompletionAction != null) { onCompletionAction (success, location); }
	}
}
