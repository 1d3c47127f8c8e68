using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up a social gaming (achievements) system.
/// </summary>
public class SocialGamingManager : MonoBehaviour
{
	//
	//	SocialGamingManager Public Datatypes
	//

	[Serializable]
	public class Config
	{
		public bool disabled;

		public bool debugLogging = true;
	}

	//
	//	SocialGamingManager Private Class Data
	//

	private static SocialGamingSystem _system;

	//
	//	SocialGamingManager Public Instance Data
	//

	public SocialGamingManager.Config android = new SocialGamingManager.Config ();

	//
	//	SocialGamingManager Public Static Interface
	//

	public static SocialGamingSystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Start ()
	{
		// As with Tapjoy, the android settings are used on every platform.
		SocialGamingManager.Config config = this.android;

		if (config.disabled)
		{
			// The no-op system gets no config, so it must never reach the logging helpers.
			_system = gameObject.AddComponent<DummySocialGaming> ();
		}
		else
		{
			// Init is not called here: the game calls it once the system is set.
			_system = gameObject.AddComponent<GoogleSocialGaming> ();
			_system.config = config;
		}
	}
}
