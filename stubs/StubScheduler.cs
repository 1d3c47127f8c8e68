// Stand-in support for the outside-code stand-ins (Prime31, Facebook, Amazon, Unity Ads): one hidden
// helper object that runs a service's answer on a later frame, as the real services answer later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stubs
{
	public static class StubScheduler
	{
		/// <summary>Frames a service takes to answer a request (init, load, cache, sign-in).</summary>
		public const int Later = 2;
		/// <summary>Seconds an ad, offer wall or video stays on screen before it closes.</summary>
		public const float ShowSeconds = 1f;

		static StubRunner runner;

		static StubRunner Runner
		{
			get
			{
				if (runner == null)
					runner = new GameObject("[Stub] Services").AddComponent<StubRunner>();
				return runner;
			}
		}

		public static void AfterFrames(int frames, Action action)
		{
			Runner.pending.Add(new StubRunner.Item { frame = Time.frameCount + Math.Max(1, frames), time = -1f, action = action });
		}

		public static void AfterSeconds(float seconds, Action action)
		{
			Runner.pending.Add(new StubRunner.Item { frame = Time.frameCount + 1, time = Time.time + seconds, action = action });
		}

		/// <summary>
		/// Forgets every pending answer and the services' state and listeners (for a new run after Engine.Reset).
		/// </summary>
		public static void Reset()
		{
			if (runner != null) runner.pending.Clear();
			runner = null;
			Prime31.Tapjoy.StubReset();
			Prime31.ChartboostAndroid.StubReset();
			Prime31.EtceteraAndroid.StubReset();
			Prime31.PlayGameServices.StubReset();
			Facebook.Unity.FB.StubReset();
			com.amazon.mas.cpt.ads.AmazonMobileAdsImpl.StubReset();
			UnityEngine.Advertisements.Advertisement.StubReset();
			Billing.Store.StubReset();
		}
	}

	public class StubRunner : MonoBehaviour
	{
		internal class Item
		{
			public int frame;
			public float time;
			public Action action;
		}

		internal readonly List<Item> pending = new List<Item>();

		void Update()
		{
			foreach (Item item in pending.ToArray())
			{
				if (Time.frameCount >= item.frame && Time.time >= item.time && pending.Remove(item))
					item.action();
			}
		}
	}
}
