using System;
using UnityEngine;

/// <summary>
/// Sends the player to the game's store page to rate it, and tells whoever listens.
/// </summary>
public class RateThisApp : MonoBehaviour
{
	public static event Action onRateNowOk;

	public static RateThisApp instance
	{
		get{ return _instance; }
	}
	private static RateThisApp _instance = null;

	void Awake()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}

	public void RateNow()
	{
		Application.OpenURL("market://details?id=" + AndroidUtils.bundleid);
		if (onRateNowOk != null)
		{
			onRateNowOk();
		}
	}
}
