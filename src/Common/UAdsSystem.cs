using System;
using Common.Support;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Interface and common data for all UAds classes.
	/// </summary>
	public abstract class UAdsSystem : MonoBehaviour
	{
		//
		//	UAdsSystem Public Data
		//

		public UAdsManager.Config config { get; set; }
		public bool isInitialised { get; private set; }
		public bool isShowing { get; private set; }

		//
		//	UAdsSystem Public Interface
		//

		/// <summary>
		/// The action may be null; it is told whether the service came up.
		/// </summary>
		public virtual void Init (Action<bool> onCompletionAction) {}
		public virtual bool IsReady (string placement) { return false; }
		/// <summary>
		/// Returns false without calling back when nothing can be shown; otherwise the action is
		/// told, once the video closes, whether it was watched to the end.
		/// </summary>
		public virtual bool Show (string placement, Action<bool> onCompletionAction) { return false; }

		//
		//	UAdsSystem Protected Interface
		//

		protected void INIT_BEGIN () { if (config.debugLogging) { Dbg.Log ("[UAdsSystem] INIT_BEGIN {0}", config); } }

		protected void INIT_END (bool success, Action<bool> onCompletionAction)
		{
			if (config.debugLogging) { Dbg.Log ("[UAdsSystem] INIT_END success={0}", success); }
			isInitialised = success;
			if (onCompletionAction != null) { onCompletionAction (success); }
		}

		protected void SHOW_BEGIN (string placement)
		{
			if (config.debugLogging) { Dbg.Log ("[UAdsSystem] SHOW_BEGIN \"{0}\"", placement); }
			isShowing = true;
		}

		protected void SHOW_END (string placement, bool finished, Action<bool> onCompletionAction)
		{
			if (config.debugLogging) { Dbg.Log ("[UAdsSystem] SHOW_END \"{0}\" finished={1}", placement, finished); }
			isShowing = false;
			if (onCompletionAction != null) { onCompletionAction (finished); }
		}
	}
}
