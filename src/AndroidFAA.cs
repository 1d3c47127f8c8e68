using System;
using UnityEngine;

/// <summary>
/// Android-specific Flurry analytics code.
/// </summary>
public class AndroidFAA : FAASystem
{
	//
	//	FAASystem Public Interface
	//

	public override void Init () { INIT (); }
	public override void SetUserInfo (string userId, int? age, string gender) { SET_USER_INFO (userId, age, gender); }
	public override void LogEvent (string eventName, FAA.EventParameters parameters, bool timed) { LOG_EVENT (eventName, parameters, timed); }
}
