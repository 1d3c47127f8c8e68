// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): FB.Init, FB.ShareLink (the share
// is posted and the callback gets a result with a non-empty RawResult on a later frame), FB.LogAppEvent
// (logged), and the result types its callers read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Stubs;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface IShareResult : IResult
	{
	}

	public static class FB
	{
		static int lastPostId;

		/// <summary>
		/// onHideUnity and authResponse are ignored here, while the SDK calls onHideUnity as its
		/// own views cover and uncover the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			Debug.Log("[FB] Init");
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				if (onInitComplete != null) onInitComplete();
			});
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("[FB] ShareLink " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL);
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				string postId = (++lastPostId).ToString();
				Debug.Log("[FB] shared, post " + postId);
				// Error stays null and Cancelled false every time, whereas the SDK reports a
				// dismissed share dialog as cancelled.
				if (callback != null) callback(new ShareResult { RawResult = "{\"postId\":\"" + postId + "\"}" });
			});
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			string args = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
			Debug.Log("[FB] LogAppEvent " + logEvent + " " + valueToSum + " {" + args + "}");
		}

		internal static void StubReset()
		{
			lastPostId = 0;
		}

		class ShareResult : IShareResult
		{
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public string RawResult { get; set; }
		}
	}
}
