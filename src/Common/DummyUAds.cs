using System;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Empty class for use when a game doesn't use Unity Ads.
	/// </summary>
	public class DummyUAds : UAdsSystem
	{
		//
		//	UAdsSystem Public Interface
		//

		public override void Init (Action<bool> onCompletionAction) {}
		public override bool IsReady (string placement) { return false; }
		public override bool Show (string placement, Action<bool> onCompletionAction) { return false; }
	}
}
