// Stand-in for the Prime31 Play Game Services plugin (PlayGameServices): sign-in a few frames after
// authenticate (unless the host says the player declines), and achievements unlocked by id, logged.
using System.Collections.Generic;
using UnityEngine;
using Stubs;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;
		/// <summary>Not in the plugin: set by the host before a start (--decline-sign-in), the player declines the next sign-in (it never completes).</summary>
		public static bool stubDeclineNextSignIn;
		/// <summary>Not in the plugin: each unlocked achievement id, holding -1, for the host and tests to read.</summary>
		public static readonly Dictionary<string, int> stubAchievements = new Dictionary<string, int>();

		public static void authenticate()
		{
			Debug.Log("[PlayGameServices] authenticate");
			if (stubDeclineNextSignIn)
			{
				stubDeclineNextSignIn = false;
				Debug.Log("[PlayGameServices] sign-in declined");
				return;
			}
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				signedIn = true;
				Debug.Log("[PlayGameServices] signed in");
			});
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void showAchievements()
		{
			Debug.Log("[PlayGameServices] showAchievements");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			stubAchievements[achievementId] = -1;
			Debug.Log("[PlayGameServices] unlockAchievement " + achievementId);
		}

		internal static void StubReset()
		{
			signedIn = false;
			stubAchievements.Clear();
		}
	}
}
