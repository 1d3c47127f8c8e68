using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up a Vungle video system.
/// </summary>
public class VGLManager : MonoBehaviour
{
	//
	//	VGLManager Public Datatypes
	//

	[Serializable]
	public class Config
	{
		public bool disabled;

		public string appId;

		public bool debugLogging = true;
	}

	//
	//	VGLManager Private Class Data
	//

	private static VGLSystem _system;

	//
	//	VGLManager Public Instance Data
	//

	public VGLManager.Config android = new VGLManager.Config ();

	//
	//	VGLManager Public Static Interface
	//

	public static VGLSystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Start ()
	{
		// As with Tapjoy, the android settings are used on every platform.
		VGLManager.Config config = this.android;

		if (config.disabled)
		{
			// The no-op system gets no config, so it must never reach the logging helpers.
			_system = gameObject.AddComponent<DummyVGL> ();
		}
		else
		{
			// Init is not called here: the game calls it with the user's id and targeting.
			_system = gameObject.AddComponent<AndroidVGL> ();
			_system.config = config;
		}
	}
}
