using System;
using System.Collections.Generic;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all FAA classes.
/// </summary>
public abstract class FAASystem : MonoBehaviour
{
	//
	//	FAASystem Public Data
	//

	public FAAManager.Config config { get; set; }

	//
	//	FAASystem Public Interface
	//

	public virtual void Init () {}
	/// <summary>
	/// Age and gender may be null when they are not known.
	/// </summary>
	public virtual void SetUserInfo (string userId, int? age, string gender) {}
	public virtual void LogEvent (string eventName, FAA.EventParameters parameters, bool timed) {}

	//
	//	FAASystem Protected Interface
	//

	// The analytics service is not here, so these helpers write to the log what it is handed.
	protected void INIT () { Dbg.Log ("[FAASystem] INIT \"{0}\"", config.apiKey); }

	protected void SET_USER_INFO (string userId, int? age, string gender) { Dbg.Log ("[FAASystem] SET_USER_INFO \"{0}\" age={1} gender={2}", userId, age, gender); }

	protected void LOG_EVENT (string eventName, FAA.EventParameters parameters, bool timed)
	{
		List<string> pairs = new List<string> ();
		foreach (KeyValuePair<string, string> kvp in parameters) { pairs.Add (kvp.Key + "=" + kvp.Value); }
		Dbg.Log ("[FAASystem] LOG_EVENT \"{0}\" timed={1} {2}", eventName, timed, string.Join (" ", pairs));
	}
}
