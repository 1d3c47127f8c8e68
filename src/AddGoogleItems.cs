/*
 * Builds Google Play support objects as children of this object during Awake, and only when
 * AndroidUtils.isAmazonBuild is false. It first adds a child holding GoogleSocialGamingLookUpData.
 * It then fills that component's static instance with one lookup entry per achievement slot, each
 * pairing an in-game alias with a Google ID. Finally it adds a child holding GoogleIAPHelper.
 * Start and Update do nothing.
 */
using UnityEngine;

public class AddGoogleItems : MonoBehaviour
{
	void Awake()
	{
		if( AndroidUtils.isAmazonBuild == false )
		{
			GameObject googlePlay = new GameObject("GooglePlay");
			googlePlay.transform.parent = transform;
			googlePlay.AddComponent<GoogleSocialGamingLookUpData>();
			
			// Uses the static instance right after AddComponent, so instance must already point at
			// the new component here, or these lines throw; every slot gets a fresh LookupMap with
			// currentValue 0.
			GoogleSocialGamingLookUpData.instance.achievements = new GoogleSocialGamingLookUpData.LookupMap[PlayerProgress.MAXACHIEVEMENTS];
			for( int i = 0; i < PlayerProgress.MAXACHIEVEMENTS; i++ )
			{
				GoogleSocialGamingLookUpData.instance.achievements[i] = new GoogleSocialGamingLookUpData.LookupMap();
				GoogleSocialGamingLookUpData.instance.achievements[i].currentValue = 0;
			}
			// Only slots 0 through 9 are filled. PlayerProgress.MAXACHIEVEMENTS must be at least
			// 10 or these assignments throw IndexOutOfRangeException, and any slots past 9 keep
			// what LookupMap's constructor gives them.
			GoogleSocialGamingLookUpData.instance.achievements[0].supersonic_alias = "cn_ach_solostar";
			GoogleSocialGamingLookUpData.instance.achievements[0].google_id = "CgkIvYy_saIKEAIQAg";
			GoogleSocialGamingLookUpData.instance.achievements[1].supersonic_alias = "cn_ach_earlyachiever";
			GoogleSocialGamingLookUpData.instance.achievements[1].google_id = "CgkIvYy_saIKEAIQAw";
			GoogleSocialGamingLookUpData.instance.achievements[2].supersonic_alias = "cn_ach_needahint";
			GoogleSocialGamingLookUpData.instance.achievements[2].google_id = "CgkIvYy_saIKEAIQBA";
			GoogleSocialGamingLookUpData.instance.achievements[3].supersonic_alias = "cn_ach_bigspender";
			GoogleSocialGamingLookUpData.instance.achievements[3].google_id = "CgkIvYy_saIKEAIQBQ";
			GoogleSocialGamingLookUpData.instance.achievements[4].supersonic_alias = "cn_ach_halfwaythere";
			GoogleSocialGamingLookUpData.instance.achievements[4].google_id = "CgkIvYy_saIKEAIQBg";
			GoogleSocialGamingLookUpData.instance.achievements[5].supersonic_alias = "cn_ach_moviestar";
			GoogleSocialGamingLookUpData.instance.achievements[5].google_id = "CgkIvYy_saIKEAIQBw";
			GoogleSocialGamingLookUpData.instance.achievements[6].supersonic_alias = "cn_ach_namedropper";
			GoogleSocialGamingLookUpData.instance.achievements[6].google_id = "CgkIvYy_saIKEAIQCA";
			GoogleSocialGamingLookUpData.instance.achievements[7].supersonic_alias = "cn_ach_specialone";
			GoogleSocialGamingLookUpData.instance.achievements[7].google_id = "CgkIvYy_saIKEAIQCQ";
			GoogleSocialGamingLookUpData.instance.achievements[8].supersonic_alias = "cn_ach_moneymoneymoney";
			GoogleSocialGamingLookUpData.instance.achievements[8].google_id = "CgkIvYy_saIKEAIQCg";
			GoogleSocialGamingLookUpData.instance.achievements[9].supersonic_alias = "cn_hinthoarder";
			GoogleSocialGamingLookUpData.instance.achievements[9].google_id = "CgkIvYy_saIKEAIQCw";
			
			// The purchase helper exists only on this non-Amazon path, as a sibling of the
			// GooglePlay child.
			GameObject iapHelper = new GameObject("GoogleIAPHelper");
			iapHelper.transform.parent = transform;
			iapHelper.AddComponent<GoogleIAPHelper>();
		}
	}
	void Start()
	{
	}
	void Update()
	{
	}
}
