// Stand-in for the Prime31 Etcetera plugin for Android (EtceteraAndroid): local notifications are
// scheduled and cancelled in a list, and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class StubNotification
		{
			public int id;
			public long secondsFromNow;
			public string title, subtitle, tickerText, extraData;
		}

		/// <summary>Not in the plugin: the notifications now scheduled, for the host and tests to read.</summary>
		public static readonly List<StubNotification> stubScheduled = new List<StubNotification>();
		static int lastId;

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
		{
			int id = requestCode == -1 ? ++lastId : requestCode;
			stubScheduled.RemoveAll(n => n.id == id);
			stubScheduled.Add(new StubNotification { id = id, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData });
			Debug.Log("[Etcetera] scheduleNotification " + id + " in " + secondsFromNow + "s: " + subtitle);
			return id;
		}

		public static void cancelNotification(int notificationId)
		{
			stubScheduled.RemoveAll(n => n.id == notificationId);
			Debug.Log("[Etcetera] cancelNotification " + notificationId);
		}

		internal static void StubReset()
		{
			stubScheduled.Clear();
			lastId = 0;
		}
	}
}
