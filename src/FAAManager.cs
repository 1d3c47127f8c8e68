using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up a Flurry analytics system.
/// </summary>
public class FAAManager : MonoBehaviour
{
	//
	//	FAAManager Public Datatypes
	//

	[Serializable]
	public class Config
	{
		public bool disabled;

		public string apiKey;
	}

	//
	//	FAAManager Private Class Data
	//

	private static FAASystem _system;

	//
	//	FAAManager Public Instance Data
	//

	public FAAManager.Config android = new FAAManager.Config ();

	//
	//	FAAManager Public Static Interface
	//

	/// <summary>
	/// Main uses this a second after its Start without waiting for it.
	/// </summary>
	public static FAASystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Start ()
	{
		// As with Tapjoy, the android settings are used on every platform.
		FAAManager.Config config = this.android;

		if (config.disabled)
		{
			_system = gameObject.AddComponent<DummyFAA> ();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidFAA> ();
			_system.config = config;
			// Nobody else calls Init; the session starts with the manager.
			_system.Init ();
		}
	}
}
