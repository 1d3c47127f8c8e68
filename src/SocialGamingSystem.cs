using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all social gaming classes.
/// </summary>
public abstract class SocialGamingSystem : MonoBehaviour
{
	//
	//	SocialGamingSystem Public Data
	//

	public SocialGamingManager.Config config { get; set; }

	//
	//	SocialGamingSystem Public Interface
	//

	public virtual void Init () {}
	public virtual bool IsAvailable () { return false; }
	/// <summary>
	/// The percentage runs from 0 to 100; 100 means the achievement is won.
	/// </summary>
	public virtual void ReportAchievement (string alias, float percent) {}
	public virtual void ShowAchievements () {}

	//
	//	SocialGamingSystem Protected Interface
	//

	protected void INIT () { if (config.debugLogging) { Dbg.Log ("[SocialGamingSystem] INIT"); } }
	protected void UNLOCK_ACHIEVEMENT (string alias, string id) { if (config.debugLogging) { Dbg.Log ("[SocialGamingSystem] UNLOCK_ACHIEVEMENT \"{0}\" \"{1}\"", alias, id); } }
	protected void SHOW_ACHIEVEMENTS () { if (config.debugLogging) { Dbg.Log ("[SocialGamingSystem] SHOW_ACHIEVEMENTS"); } }
}
