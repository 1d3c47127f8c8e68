using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up an in-app purchase system.
/// </summary>
public class IAPManager : MonoBehaviour
{
	//
	//	IAPManager Public Datatypes
	//

	[Serializable]
	public class Config
	{
		public bool disabled;

		public bool debugLogging = true;
	}

	//
	//	IAPManager Private Class Data
	//

	private static IAPSystem _system;

	//
	//	IAPManager Public Instance Data
	//

	public IAPManager.Config android = new IAPManager.Config ();

	//
	//	IAPManager Public Static Interface
	//

	public static IAPSystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Start ()
	{
		// As with Tapjoy, the android settings are used on every platform.
		IAPManager.Config config = this.android;

		if (config.disabled)
		{
			// The no-op system gets no config, so it must never reach the logging helpers.
			_system = gameObject.AddComponent<DummyIAP> ();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidIAP> ();
			_system.config = config;
		}
	}
}
