using System;
using UnityEngine;

/// <summary>
/// Rewarded videos for free stars and coins, shown through Unity Ads.
/// </summary>
public class VideoAdHelper : MonoBehaviour
{
	//
	//	VideoAdHelper Public Datatypes
	//

	public enum VideoId
	{
		Stars,
		Coins
	}

	//
	//	VideoAdHelper Public Instance Data
	//

	// Both rewards play videos from the same placement.
	public string placement = "rewardedVideo";

	/// <summary>
	/// The reward of the last video shown; the caller's action reads it to pay out.
	/// </summary>
	public VideoId whichVideoId { get; private set; }

	//
	//	VideoAdHelper Public Static Interface
	//

	public static VideoAdHelper instance { get; private set; }

	//
	//	VideoAdHelper Public Interface
	//

	public bool CanShowVideoAd (VideoId id)
	{
		return Common.UAdsManager.system.IsReady (placement);
	}

	/// <summary>
	/// The action runs once, true only for a video watched to the end; it also runs, with false,
	/// when no video can be shown.
	/// </summary>
	public void ShowVideoAd (VideoId id, Action<bool> onCompletionAction)
	{
		whichVideoId = id;

		if (!Common.UAdsManager.system.Show (placement, onCompletionAction))
		{
			onCompletionAction (false);
		}
	}

	//
	//	MonoBehaviour Overrides
	//

	private void Awake ()
	{
		instance = this;
	}
}
