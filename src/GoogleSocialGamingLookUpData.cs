using System;
using UnityEngine;

/// <summary>
/// Maps the game's achievement aliases to their Google Play Games ids.
/// </summary>
public class GoogleSocialGamingLookUpData : MonoBehaviour
{
	//
	//	GoogleSocialGamingLookUpData Public Datatypes
	//

	[Serializable]
	public class LookupMap
	{
		public string supersonic_alias;
		public string google_id;
		/// <summary>
		/// The last percentage reported for this achievement.
		/// </summary>
		public float currentValue;
	}

	//
	//	GoogleSocialGamingLookUpData Public Instance Data
	//

	public LookupMap[] achievements;

	//
	//	GoogleSocialGamingLookUpData Public Static Interface
	//

	/// <summary>
	/// Set in Awake, so it is there as soon as AddComponent returns.
	/// </summary>
	public static GoogleSocialGamingLookUpData instance { get; private set; }

	//
	//	MonoBehaviour Overrides
	//

	private void Awake ()
	{
		instance = this;
	}
}
