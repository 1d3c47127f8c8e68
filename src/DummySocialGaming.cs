using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't use a social gaming service.
/// </summary>
public class DummySocialGaming : SocialGamingSystem
{
	//
	//	SocialGamingSystem Public Interface
	//

	public override void Init () {}
	public override bool IsAvailable () { return false; }
	public override void ReportAchievement (string alias, float percent) {}
	public override void ShowAchievements () {}
}
