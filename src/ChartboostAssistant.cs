/*
 * Keeps ad content cached in the background. Once CBManager.system exists and is not a dummy, it
 * starts a more-apps loop if enabled and an endless loop for each non-empty list of interstitial
 * or rewarded video locations. Each loop caches any location that is missing and waits while
 * caching runs, then pauses 1 second after success or 60 after failure before the next location.
 */
using System.Collections;
using UnityEngine;

public class ChartboostAssistant : MonoBehaviour
{
	[SerializeField]
	private bool moreApps;
	
	[SerializeField]
	private string[] interstitialLocations;
	
	[SerializeField]
	private string[] videoLocations;
	
	private void Start()
	{
		StartCoroutine(StartCR());
	}
	
	private IEnumerator StartCR()
	{
		// Polls once per frame until the manager exists.
		while (!CBManager.system)
			yield return null;
		
		if (CBManager.system.isDummy)
			yield break;
		
		if (moreApps)
			StartCoroutine(MoreAppsCR());
		
		if (interstitialLocations.Length > 0)
			StartCoroutine(InterstitialCR());
		
		if (videoLocations.Length > 0)
			StartCoroutine(VideoCR());
	}
	
	private IEnumerator InterstitialCR()
	{
		float successWait = 1;
		float failWait = 60;
		float wait;
		
		while (true)
		{
			for (int i = 0; i < interstitialLocations.Length; i++)
			{
				wait = successWait;
				
				string interstitialLocation = interstitialLocations[i];
				if (!CBManager.system.IsInterstitialCached(interstitialLocation))
				{
					// The callback sets wait, so a failed cache delays the next location by 60
					// seconds, while an already cached one waits 1 second.
					CBManager.system.CacheInterstitial(interstitialLocation, (success, location) => wait = success ? successWait : failWait);
					while (CBManager.system.isCachingInterstitial)
						yield return null;
				}
				
				yield return new WaitForSeconds(wait);
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Stops once more-apps content is cached and otherwise retries every 60 seconds.
	/// </summary>
	private IEnumerator MoreAppsCR()
	{
		var wait = new WaitForSeconds(60);
		
		while (!CBManager.system.IsMoreAppsCached())
		{
			CBManager.system.CacheMoreApps(success => {});
			while (CBManager.system.isCachingMoreApps)
				yield return null;
			
			yield return wait;
		}
	}
	
	private IEnumerator VideoCR()
	{
		float successWait = 1;
		float failWait = 60;
		float wait;
		
		while (true)
		{
			for (int i = 0; i < videoLocations.Length; i++)
			{
				wait = successWait;
				
				string videoLocation = videoLocations[i];
				if (!CBManager.system.IsRewardedVideoCached(videoLocation))
				{
					CBManager.system.CacheRewardedVideo(videoLocation, (success, location) => wait = success ? successWait : failWait);
					while (CBManager.system.isCachingRewardedVideo)
						yield return null;
				}
				
				yield return new WaitForSeconds(wait);
			}
			
			yield return null;
		}
	}
}
