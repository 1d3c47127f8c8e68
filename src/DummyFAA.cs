using System;
using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't use Flurry analytics.
/// </summary>
public class DummyFAA : FAASystem
{
	//
	//	FAASystem Public Interface
	//

	public override void Init () {}
	public override void SetUserInfo (string userId, int? age, string gender) {}
	public override void LogEvent (string eventName, FAA.EventParameters parameters, bool timed) {}
}
