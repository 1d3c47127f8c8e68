/*
 * Holds inspector settings for banner and interstitial load success and frame delays.
 */
using UnityEngine;

public class EditorAMA : AMASystem
{
	public bool loadBannerSuccess = true;
	public int loadBannerFramesDelay = 100;

	public bool loadInterstitialSuccess = true;
	public int loadInterstitialFramesDelay = 100;
}
