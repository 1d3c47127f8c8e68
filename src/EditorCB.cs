using UnityEngine;

/// <summary>
/// Inspector settings for simulating Chartboost within the editor.
/// </summary>
public class EditorCB : CBSystem
{
	/// <summary>
	/// These are inspector values only; nothing here reads them, and CBManager destroys this
	/// component in Start.
	/// </summary>
	[Header ("Cache")]
	public int cacheFramesDelay = 60;
	public bool cacheInterstitialSuccess = true;
	public bool cacheMoreAppsSuccess = true;
	public bool cacheRewardedVideoSuccess = true;

	[Header ("Show")]
	public int showFramesDelay = 60;
}
