using System;
using System.Collections;
using UnityEngine;

using Object = UnityEngine.Object;

namespace Toolbox
{
	/// <summary>
	/// Simple static class to download stuff at runtime.
	/// </summary>
	
	public static class Download
	{
		//
		//	Download Private Class Data
		//
		
		private static WWW _www;

		// Unity refuses to add MonoBehaviour itself, so the proxy is this empty subclass.
		private sealed class Proxy : MonoBehaviour {}

		//
		//	Download Public Data
		//
		
		public static bool isDownloading { get { return _www != null; } }
		/// <summary>
		/// Progress reads 0 before a download starts and again after it ends or times out.
		/// </summary>
		public static float progress { get { return _www == null ? 0f : _www.progress; } }
		
		[Obsolete ("Do not use. Please see Berit.", true)]
		public static System.Action<bool, WWW, object> onDownloadFinished = null;
		
		//
		//	Download Private Interface
		//
		
		private static IEnumerator DownloadCoroutine (string url, float timeOut, object context,
		                                              System.Action<bool, WWW, object> action, GameObject go)
		{
			// _www is set at once, so isDownloading turns true only on the coroutine's first step,
			// which StartCoroutine runs at once.
			_www = new WWW (url);
			
			// Monitor the download until it's complete or times-out.
			float startTime = Time.realtimeSinceStartup;
			while (!_www.isDone)
			{
				// Timeout. Abort.
				if (timeOut > 0.0f)
				{
					// Real time is used, so timeScale does not affect the timeout; a timeout of 0
					// or less means wait forever.
					float duration = Time.realtimeSinceStartup - startTime;
					if (duration > timeOut)
					{
						// Interrupt the current download.
						_www.Dispose ();
						// Clearing the field is how the code after the loop tells a timeout apart
						// from completion.
						_www = null;
						
						// Bail.
						break;
					}
				}
				
				// Download hasn't finished. Yield until it has.
				yield return null;
			}
			
			// Did we get here as a result of a timeout (dispose) or something else? If something else, check for success or failure.
			if (_www != null)
			{
				// The WWW is handed to the callback while it is still live, and the field is
				// cleared only after the callback returns.
				bool success = _www.error == null;
				if (action != null)
				{
					action (success, _www, context);
				}
				
				// Done with this WWW. Dispose of it and set it to null so it can be garbage collected.
				_www.Dispose ();
				_www = null;
			}
			// If we get here, the WWW was disposed for a timeout...so we need to report a generic failure.
			else if (action != null)
			{
				// A timeout is reported as a failure with a null WWW, so the callback must check
				// for null before reading it.
				action (false, null, context);
			}
			
			// Pretty sure this has to happen...? Not 100% sure.
			Object.Destroy (go);
		}

		//
		//	Download Public Interface
		//
		
		// Begin the download of a file from a URL; this is application WIDE. Only 1 download can occur at a time.
		// You'll need to write your own queuing system by listening for callbacks.
		public static void BeginDownload (string url, float timeOut, object context = null, System.Action<bool, WWW, object> action = null)
		{
			// Don't start a new download if there's an existing one already underway.
			if (_www == null)
			{
				// This is a throwaway host for the coroutine; it outlives scene loads and is
				// destroyed when the download ends.
				GameObject go = new GameObject ("[Toolbox.Download.Proxy]");
				Object.DontDestroyOnLoad (go);
				MonoBehaviour mb = go.AddComponent <Proxy> ();
				mb.StartCoroutine (DownloadCoroutine (url, timeOut, context, action, go));
			}
		}

		// For yields until the download ends. Download must be
		// underway before calling this or it will run for 1 frame.
		public static IEnumerator WaitForDownloadToFinish ()
		{
			// When no download is underway this ends without yielding.
			while (_www != null)
			{
				yield return null;
			}
		}
	}
}
