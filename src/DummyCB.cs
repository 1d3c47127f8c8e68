/*
 * A no-op Chartboost system in which every member starts nothing and reports nothing cached. None
 * of its members calls the CBSystem helpers, which read CBManager.config.
 */
using System;
using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't use the Chartboost SDK.
/// </summary>
public class DummyCB : CBSystem
{
	//
	//	CBSystem Public Interface
	//

	public override void Init (string appId, string appSignature) {}
	public override bool IsInterstitialCached (string location) { return false; }
	/// <summary>
	/// Returns false without calling the action, so callers see the same result as a refused
	/// request in CommonCB.
	/// </summary>
	public override bool CacheInterstitial (string location, Action<bool, string> onCompletionAction) { return false; }
	public override bool ShowInterstitial (string location, Action onCompletionAction) { return false; }
	public override bool IsMoreAppsCached () { return false; }
	public override bool CacheMoreApps (Action<bool> onCompletionAction) { return false; }
	/// <summary>
	/// The action passed in is never run.
	/// </summary>
	public override void ShowMoreApps (Action onCompletionAction) {}
	public override bool IsRewardedVideoCached (string location) { return false; }
	public override bool CacheRewardedVideo (string location, Action<bool, string> onCompletionAction) { return false; }
}
