// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): after Initialize a video is ready on a
// later frame; a shown video finishes a moment later and reports its ShowResult through ShowOptions.
using System;
using Stubs;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		static bool isShowing;

		public static void Initialize(string gameId, bool testMode = false)
		{
			Debug.Log("[UnityAds] Initialize " + gameId + (testMode ? " (test mode)" : ""));
			StubScheduler.AfterFrames(StubScheduler.Later, delegate { isInitialized = true; });
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized && !isShowing;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Action<ShowResult> callback = options != null ? options.resultCallback : null;
			if (!IsReady(placementId))
			{
				Debug.Log("[UnityAds] Show " + placementId + ": not ready");
				if (callback != null) callback(ShowResult.Failed);
				return;
			}
			isShowing = true;
			Debug.Log("[UnityAds] Show " + placementId);
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				isShowing = false;
				Debug.Log("[UnityAds] video " + ShowResult.Finished);
				if (callback != null) callback(ShowResult.Finished);
			});
		}

		internal static void StubReset()
		{
			isInitialized = false;
			isShowing = false;
		}
	}
}
