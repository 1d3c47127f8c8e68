/*
 * Boot scene controller. It exposes itself through a static instance between Awake and OnDestroy,
 * and picks a background that matches the screen's aspect ratio. It then waits for DataDownload
 * unless devSkipDownload is set, and finally loads the Main scene additively.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class Boot : MonoBehaviour
{
	public static Boot instance
	{
		get{ return _instance; }
	}
	private static Boot _instance = null;
	
	void Awake()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}

	IEnumerator Start()
	{
		PlayButton.SetActive( false );
		{
			// Set backgrounds, load requests will view the right background
			_2_3.SetActive( false );
			_3_4.SetActive( false );
			_9_16.SetActive( false );
			
			float w = Screen.width;
			float h = Screen.height;
			float aspect = w/h;
			
			// Aspect is width over height, so portrait screens fall below 1. For example, 768x1024
			// gives 0.75 and picks 3:4, 640x960 gives 0.667 and picks 2:3, and 1080x1920 gives
			// 0.5625 and picks 9:16.
			if( aspect > (0.7f) )
			{
				_3_4.SetActive( true );
			}
			else if( aspect > (0.6f) )
			{
				_2_3.SetActive( true );
			}
			else
			{
				_9_16.SetActive( true );
			}
		}
		
		ShowWelcomeToast();
	
		if( devSkipDownload )
		{

		}
		else
		{
			// isLive is true only when bundleid contains this prefix, and it is passed straight to
			// BeginDownload.
			bool isLive = AndroidUtils.bundleid.Contains( "com.valterix" );
			DataDownload.instance.BeginDownload( isLive );
		
			// Wait until either unity failed or api failed
			yield return StartCoroutine(DataDownload.instance.WaitUntilCompleted());
			yield return null;
		}
		
		Application.LoadLevelAdditive("Main");
	}
	
	private void ShowWelcomeToast()
	{
	}
	
	public bool devSkipDownload = false;
	
	public GameObject _2_3;
	public GameObject _3_4;
	public GameObject _9_16;
	
	public GameObject PlayButton;
}
