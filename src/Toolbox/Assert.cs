using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;
using Object = UnityEngine.Object;

namespace Toolbox
{
	/// <summary>
	/// A series of useful assertion functions.
	/// </summary>

	public static class Assert
	{
		//
		//	Assert Helpers
		//

		[Obsolete ("Switch to UnityEngine.Assertions.Assert class. This method will be removed soon. See Berit for details.")]
		[Conditional ("ENABLED")]
		private static void TestCondition (bool condition, string message, bool warn, Object context = null)
		{
			if (!condition)
			{
				DateTime now = DateTime.Now;
				string time = string.Format ("{0}.{1:000}", now.ToLongTimeString (), now.Millisecond);
				string errorString = string.Format ("[{0}--{1}] CHECK FAILED: {2}", Time.frameCount, time, message);
				
				#if UNITY_EDITOR
				if (warn)
				{
					Debug.LogWarning (errorString, context);
				}
				else
				{
					Debug.LogError (errorString, context);
					Debug.Break ();
				}
				#else
				if (warn)
				{
					Debug.LogWarning (errorString, context);
				}
				else
				{
					Debug.LogError (errorString, context);
				}
				#endif
			}
		}
		
		//
		//	Assert Interface
		//

		[Obsolete ("Switch to UnityEngine.Assertions.Assert class. This method will be removed soon. See Berit for details.")]
		[Conditional ("ENABLED")]
		public static void Check (bool b, string s = null, params object[] p)
		{
			string reason = s == null ? string.Empty : string.Format (s, p);
			TestCondition (b, reason, false, ObjectFromLastParam (p));
		}

		[Obsolete ("Switch to UnityEngine.Assertions.Assert class. This method will be removed soon. See Berit for details.")]
		[Conditional ("ENABLED")]
		public static void CheckAndWarn (bool b, string s = null, params object[] p)
		{
			string reason = s == null ? string.Empty : string.Format (s, p);
			TestCondition (b, reason, true, ObjectFromLastParam (p));
		}
		
		private static UnityEngine.Object ObjectFromLastParam (params object[] p)
		{
			UnityEngine.Object o = null;
			if (p.Length > 0)
			{
				o = p [p.Length - 1] as UnityEngine.Object;
			}
			return o;
		}
	}
}
