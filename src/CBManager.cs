using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CBManager : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public bool disabled;
		public string appId;
		public string appSignature;
		public bool debugLogging = true;

		public override string ToString()
		{
			return string.Format("[CBManager.Config: {0} \"{1}\" \"{2}\"]", disabled, appId, appSignature);
		}
	}

	static CBManager _instance = null;
	static CBSystem _system = null;
	
	public static CBManager instance { get { return _instance; } }
	public static CBSystem system { get { return _system; } }
	public static Config config { get; private set; }

	public Config editor;
	public Config iOS;
	public Config android_google;
	public Config android_amazon;
	
	void Awake()
	{
		_instance = this;
	}

	IEnumerator Start()
	{
		string appId = null, appSignature = null;

		Destroy(GetComponent<EditorCB>());
		#if UNITY_EDITOR
		config = editor;
		#elif UNITY_IOS
		config = iOS;
		#elif UNITY_ANDROID
		if (AndroidUtils.isAmazonBuild)
			config = android_amazon;
		else
			config = android_google;
		#endif
		
		if (config.disabled)
		{
			config = null;
			_system = gameObject.AddComponent<DummyCB>();
		}
		else
		{
			#if UNITY_EDITOR
			_system = gameObject.AddComponent<EditorCB>();
			#elif UNITY_IOS
			// There is no iOS Chartboost system, so iOS runs as a disabled platform would.
			_system = gameObject.AddComponent<DummyCB>();
			#elif UNITY_ANDROID
			_system = gameObject.AddComponent<AndroidCB>();
			#endif
			
			appId = config.appId;
			appSignature = config.appSignature;
		}
		
		_system.Init(appId, appSignature);
		yield return null;
	}
}
