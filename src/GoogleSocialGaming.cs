using Prime31;
using UnityEngine;

/// <summary>
/// Google Play Games code, reached through the achievement table of GoogleSocialGamingLookUpData.
/// </summary>
public class GoogleSocialGaming : SocialGamingSystem
{
	//
	//	SocialGamingSystem Public Interface
	//

	public override void Init ()
	{
		INIT ();
		PlayGameServices.authenticate ();
	}

	public override bool IsAvailable ()
	{
		return true;
	}

	public override void ReportAchievement (string alias, float percent)
	{
		foreach (GoogleSocialGamingLookUpData.LookupMap map in GoogleSocialGamingLookUpData.instance.achievements)
		{
			if (map.supersonic_alias == alias)
			{
				// The Google achievements are unlocked whole, so only a completed one is sent, and
				// only the first time it is reported complete.
				if (percent >= 100 && map.currentValue < 100)
				{
					UNLOCK_ACHIEVEMENT (alias, map.google_id);
					PlayGameServices.unlockAchievement (map.google_id);
				}
				map.currentValue = percent;
			}
		}
	}

	public override void ShowAchievements ()
	{
		SHOW_ACHIEVEMENTS ();
		PlayGameServices.showAchievements ();
	}
}
