using System;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// MonoBehaviour to set-up a Unity Ads system.
	/// </summary>
	public class UAdsManager : MonoBehaviour
	{
		//
		//	UAdsManager Public Datatypes
		//

		[Serializable]
		public class Config
		{
			public bool disabled;

			public string gameId;

			public bool testMode;

			public bool debugLogging = true;

			//
			//	System.Object Overrides
			//

			public override string ToString ()
			{
				return string.Format ("[UAdsManager.Config {0} \"{1}\" {2}]", disabled, gameId, testMode);
			}
		}

		//
		//	UAdsManager Private Class Data
		//

		private static UAdsSystem _system;

		//
		//	UAdsManager Public Instance Data
		//

		public UAdsManager.Config android = new UAdsManager.Config ();

		//
		//	UAdsManager Public Static Interface
		//

		public static UAdsSystem system { get { return _system; } }

		//
		//	MonoBehaviour Overrides
		//

		private void Start ()
		{
			// As with Tapjoy, the android settings are used on every platform.
			UAdsManager.Config config = this.android;

			if (config.disabled)
			{
				// The no-op system gets no config, so it must never reach the logging helpers.
				_system = gameObject.AddComponent<DummyUAds> ();
			}
			else
			{
				// Init is not called here: the game calls it once the system is set.
				_system = gameObject.AddComponent<AndroidUAds> ();
				_system.config = config;
			}
		}
	}
}
