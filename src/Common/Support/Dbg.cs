/*
 * Forwards a format string and its arguments to Debug.LogFormat.
 */
using UnityEngine;

namespace Common.Support
{
	public static class Dbg
	{
		public static void Log (string format, params object[] args)
		{
			Debug.LogFormat (format, args);
		}
	}
}
