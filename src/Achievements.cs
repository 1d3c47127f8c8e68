using UnityEngine;
using Supersonic;

/// <summary>
/// The ten achievements, in the order of the ids Main.GameCenterReportManager reports. Each has a
/// target read from CN_Config; its per cent is the player's count against that target, and an
/// achievement already won stays at 100.
/// </summary>
public class Achievements : MonoBehaviour
{
	private static Achievements m_component = null;

	public static Achievements comp
	{
		get { return m_component; }
	}

	// 0 idle, 1 check for a new achievement, 2 achievement popup showing.
	public int checkAchievementStatus = 0;

	public static int[] achievementPerCent = new int[PlayerProgress.MAXACHIEVEMENTS];

	// Config keys of the targets, in achievement order.
	private static readonly string[] targetKeys = new string[]{
		"AchievementSoloStarIssues",		// cn_ach_solostar: issues completed
		"AchievementEarlyAchieverIssues",	// cn_ach_earlyachiever: issues completed
		"AchievementNeedAHintStars",		// cn_ach_needahint: stars used
		"AchievementBigSpenderCoins",		// cn_ach_bigspender: coins used
		"AchievementHalfwayThereIssues",	// cn_ach_halfwaythere: issues completed
		"AchievementMovieStarMovies",		// cn_ach_moviestar: movies identified
		"AchievementNameDropperCelebs",		// cn_ach_namedropper: celebrities identified
		"AchievementSpecialOneSpecials",	// cn_ach_specialone: special issues completed
		"AchievementMoneyCoins",			// cn_ach_moneymoneymoney: coins held
		"AchievementHintHoarderStars"		// cn_hinthoarder: stars held
	};

	private int[] targets = new int[PlayerProgress.MAXACHIEVEMENTS];

	void Awake()
	{
		m_component = this;
	}

	public void setupAchievements()
	{
		for (int i = 0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			targets[i] = ConfigHandler.GetInt(targetKeys[i]);
		}
		checkAchievementStatus = 0;
	}

	private int getCount(int achievement)
	{
		switch (achievement)
		{
		case 0:
		case 1:
		case 4:
			return PlayerProgress.GetNumIssuesCompleted();
		case 2:
			return PlayerProgress.GetNumStarsUsed();
		case 3:
			return PlayerProgress.GetNumCoinsUsed();
		case 5:
			return PlayerProgress.GetNumMoviesIdentified();
		case 6:
			return PlayerProgress.GetNumCelebsIdentified();
		case 7:
			return PlayerProgress.GetNumSpecialsCompleted();
		case 8:
			return PlayerProgress.GetNumCoins();
		default:
			return PlayerProgress.GetNumStars();
		}
	}

	public void getAchievementPerCent()
	{
		for (int i = 0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			int perCent = 0;
			if (PlayerProgress.GetAchievementWon(i) != 0)
			{
				perCent = 100;
			}
			else if (targets[i] > 0)
			{
				perCent = (getCount(i) * 100) / targets[i];
				if (perCent > 100) perCent = 100;
			}
			achievementPerCent[i] = perCent;
		}
	}

	/// <summary>
	/// Finds the first achievement that has newly reached 100%, records it, and brings on its
	/// popup. Returns false when there is none.
	/// </summary>
	public bool seeIfAchievement()
	{
		for (int i = 0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			if (PlayerProgress.GetAchievementWon(i) != 0 || targets[i] <= 0)
				continue;
			if (getCount(i) >= targets[i])
			{
				PlayerProgress.SetAchievementWon(i, 1);
				getAchievementPerCent();
				Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_ACHIEVEMENT_COMPLETED);
				Popup.comp.bringonPopup(Popup.popuplist.POPUP_ACHIEVEMENT);
				return true;
			}
		}
		getAchievementPerCent();
		return false;
	}
}
