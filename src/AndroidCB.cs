/*
 * Starts Chartboost on Android, waiting ten seconds first on low-spec Kindle devices, and shows
 * interstitials and the more-apps page. Each show call brackets the display with the base BEGIN
 * and END hooks: it subscribes a handler to the manager's finish event, and that handler
 * unsubscribes itself before calling END.
 */
using UnityEngine;

using System;
using System.Collections;
using Prime31;

public class AndroidCB : CommonCB
{
	string aid = string.Empty;
	string asig = string.Empty;

	public override void Init(string appId, string appSignature)
	{
		INIT(appId, appSignature);
		// The id and signature are kept in fields because DelayedInit may run ten seconds after
		// Init returns.
		aid = appId;
		asig = appSignature;
		StartCoroutine(DelayedInit());
	}

	IEnumerator DelayedInit()
	{
		if (AndroidUtils.getLowSpecKindle())
		{
			yield return new WaitForSeconds(10);
		}
		Debug.Log("Chartboost Init");
		ChartboostAndroid.init(aid, asig, true);
	}

	public override bool ShowInterstitial(string location, Action onCompletionAction)
	{
		Debug.Log("Chartboost Show Interstitial " + IsInterstitialCached(location));
		if (IsInterstitialCached(location))
		{
			SHOW_INTERSTITIAL_BEGIN(location, onCompletionAction);
			
			// done is declared before the handler so the handler can call it, and it is assigned
			// before subscribing, so it is set whenever the event fires.
			Action done = null;
			Action<string, string> onFinished = delegate(string loc, string reason)
			{
				// Any finish event ends the show, whatever its location or reason.
				done();
				SHOW_INTERSTITIAL_END();
			};
			done = delegate
			{
				ChartboostAndroidManager.didFinishInterstitialEvent -= onFinished;
			};
			ChartboostAndroidManager.didFinishInterstitialEvent += onFinished;
			ChartboostAndroid.showInterstitial(location);
			
			return true;
		}
		// An uncached location returns false without calling the BEGIN hook.
		return false;
	}

	public override void ShowMoreApps(Action onCompletionAction)
	{
		SHOW_MORE_APPS_BEGIN(onCompletionAction);
		
		Action done = null;
		Action<string, string> onFinished = delegate(string loc, string reason)
		{
			switch (reason)
			{
			// Each of these ends the page; the handler then removes itself, so the page ends once.
			case "dismiss":
			case "close":
			case "click":
				done();
				SHOW_MORE_APPS_END();
				break;
			default:
				break;
			}
		};
		done = delegate
		{
			ChartboostAndroidManager.didFinishMoreAppsEvent -= onFinished;
		};
		ChartboostAndroidManager.didFinishMoreAppsEvent += onFinished;
		ChartboostAndroid.showMoreApps("None");
	}
}
