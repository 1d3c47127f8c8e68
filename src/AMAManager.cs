using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up an Amazon Mobile Ads system.
/// </summary>
public class AMAManager : MonoBehaviour
{
	//
	//	AMAManager Public Datatypes
	//

	[Serializable]
	public class Settings
	{
		public bool disabled;

		public string key;

		public bool amazonLogging;

		public bool testAds;

		public bool locationEnabled;

		public bool debugLogging = true;

		//
		//	System.Object Overrides
		//

		public override string ToString ()
		{
			return string.Format ("[AMAManager.Settings {0} \"{1}\" {2} {3} {4}]", disabled, key, amazonLogging, testAds, locationEnabled);
		}
	}

	//
	//	AMAManager Private Class Data
	//

	private static AMASystem _system;

	//
	//	AMAManager Public Instance Data
	//

	public AMAManager.Settings android = new AMAManager.Settings ();

	//
	//	AMAManager Public Static Interface
	//

	/// <summary>
	/// Main reaches this from its Update without waiting for it, so it is set in Start, which runs
	/// before the first Update.
	/// </summary>
	public static AMASystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Start ()
	{
		// The android settings are used on every platform.
		AMAManager.Settings settings = this.android;

		// We don't need the editor component after this point.
		Destroy (this.GetComponent<EditorAMA> ());

		if (settings.disabled)
		{
			_system = gameObject.AddComponent<DummyAMA> ();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidAMA> ();
		}

		// Nobody else calls Init, and CommonAMA reads the settings at once.
		_system.settings = settings;
		_system.Init ();
	}
}
