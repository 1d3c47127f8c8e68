using System;
using System.Collections;
using System.Collections.Generic;
using Common.Support;
using UnityEngine;

/// <summary>
/// MonoBehaviour to set-up and simulate a Tapjoy system.
/// </summary>
public class TJManager : MonoBehaviour
{
	//
	//	TJManager Public Datatypes
	//

	/// <summary>
	/// Configures a specific Tapjoy platform.
	/// </summary>

	[Serializable]
	public class Config
	{
		public bool disabled;
		
		public string appId;

		public bool debugLogging = true;
		
		public bool showDefaultAlert = true;

		//
		//	System.Object Overrides
		//

		public override string ToString ()
		{
			// debugLogging is left out of this string.
			return string.Format ("[TJManager.Config {0} \"{1}\" {2}]", disabled, appId, showDefaultAlert);
		}
	}

	//
	//	TJManager Private Class Data
	//

	private static TJManager _instance;
	/// <summary>
	/// Both statics point at the most recently woken manager and its system; they stay null until
	/// Awake and Start have run.
	/// </summary>
	private static TJSystem _system;

	//
	//	TJManager Public Instance Data
	//

	public TJManager.Config editor;
	public TJManager.Config iOS;
	public TJManager.Config android;

	//
	//	TJManager Public Static Interface
	//

	public static TJManager instance { get { return _instance; } }
	public static TJSystem system { get { return _system; } }

	//
	//	MonoBehaviour Overrides
	//

	private void Awake ()
	{
		_instance = this;
	}

	private IEnumerator Start ()
	{
		#if UNITY_EDITOR
		TJManager.Config config = this.editor;
		#elif UNITY_IOS
		TJManager.Config config = this.iOS;
		#else
		TJManager.Config config = this.android;
		#endif

		// We don't need the editor component after this point.
		Destroy (this.GetComponent<EditorTJ> ());

		// Never try to use Tapjoy on a disabled platform.
		if (config.disabled)
		{
			// A disabled platform gets the no-op system and no config, so its Init must never
			// reach the logging helpers, which read config.
			_system = gameObject.AddComponent<DummyTJ> ();
		}
		else
		{
			#if UNITY_IOS
			_system = gameObject.AddComponent<iOSTJ> ();
			#else
			_system = gameObject.AddComponent<AndroidTJ> ();
			#endif
			// Init is not called here, so the game must call system.Init() after Start for the
			// service to initialise.
			_system.config = config;
		}

		yield return null;
	}
}
