// Menus and rewards through the host: settings and its popups, achievements, daily rewards, refill timers,
// sales and offers, rating. Paths that read the real clock start on a save folder whose PlayerPrefs a test
// edits (a copy of one made by a first run) and on CN_Config values chosen for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PL = Popup.popuplist;

/// <summary>
/// Each test starts the game on its own save folder through TestKit, drives it with host commands
/// and checks popups, texts and PlayerProgress; the constructor and Dispose wrap every test in a
/// WWW_REDIRECT setting.
/// </summary>
public class MenuTests : IDisposable
{
	// The issue cover the game fetches when an issue starts goes to a closed local port, not outside.
	readonly string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
	public MenuTests()
	{
		// The mapping is added only when absent and appended after any existing entries, so a
		// redirect set from outside survives; Dispose puts the variable back as it was, null
		// included.
		if (redirect == null || !redirect.Contains("content.example"))
			Environment.SetEnvironmentVariable("WWW_REDIRECT", (redirect == null ? "" : redirect + ",") + "content.example=http://127.0.0.1:9");
	}
	public void Dispose() { Environment.SetEnvironmentVariable("WWW_REDIRECT", redirect); }

	// == Helpers =================================================================

	static string seed;

	/// A copy of the save a first run left today (100 coins, 10 stars), with these PlayerPrefs values ("k=v;k=v").
	static string Save(string prefs = "")
	{
		// The seed save is made once per test process by a full first run and then reused by every
		// test, since the field is static.
		if (seed == null)
		{
			var s = TestKit.NewSave();
			TestKit.Start(s, TestKit.Data());
			GameHost.Shutdown();
			seed = s;
		}
		// Only PlayerPrefs.txt is copied, so each test starts from the first run's prefs in an
		// otherwise new folder.
		string dir = TestKit.NewSave();
		File.Copy(Path.Combine(seed, "PlayerPrefs.txt"), Path.Combine(dir, "PlayerPrefs.txt"));
		Edit(dir, prefs);
		return dir;
	}

	static void Edit(string dir, string prefs)
	{
		// Lines are tab-separated with the key second; an edited line is rewritten with i in the
		// first field. A key missing from the file makes FindIndex return -1 and the assignment
		// throw.
		var file = Path.Combine(dir, "PlayerPrefs.txt");
		var lines = File.ReadAllLines(file).ToList();
		foreach (var kv in Pairs(prefs))
			lines[lines.FindIndex(l => l.Split('\t')[1] == kv.Item1)] = "i\t" + kv.Item1 + "\t" + kv.Item2;
		File.WriteAllLines(file, lines);
	}

	/// Issues 1..n completed, the next one open.
	static string Done(int n) { return string.Concat(Enumerable.Range(0, n).Select(i => "issueStatus" + i + "=22;")) + "issueStatus" + n + "="; }

	/// <summary>
	/// Entries split on ';' with empty ones dropped, then at '='; "issueStatus2=" gives an empty
	/// value, which is why callers append one right after Done: Done(2) + "1" yields
	/// issueStatus0=22;issueStatus1=22;issueStatus2=1.
	/// </summary>
	static IEnumerable<(string, object)> Pairs(string s)
	{
		foreach (var p in s.Split(';', StringSplitOptions.RemoveEmptyEntries))
			yield return (p.Split('=')[0], (object)p.Split('=')[1]);
	}

	/// <summary>
	/// prefs edit the copied PlayerPrefs, config pairs go to TestKit.Data as CN_Config values; the
	/// start output is returned.
	/// </summary>
	static string Go(string prefs = "", string config = "")
	{
		return TestKit.Start(Save(prefs), TestKit.Data(Pairs(config).ToArray()));
	}

	static string Run(params string[] c) { return GameHost.RunAll(c); }
	/// <summary>
	/// A menu index of 0 counts as no popup, whatever the current popup ID says.
	/// </summary>
	static PL Top { get { return Popup.comp.getCurrentMenuIndex() == 0 ? PL.POPUP_NONE : Popup.comp.getCurrentPopupID(); } }
	static string Text(string name, int index = -1) { return GameHost.TextOf(name, index); }
	/// <summary>
	/// The day count the DailyReward test compares GetLastPlayDate with after a new day is paid.
	/// </summary>
	static int Day { get { return 365 * DateTime.Now.Year + DateTime.Now.DayOfYear; } }
	/// <summary>
	/// A date n days from today as a yyyyMMdd integer, the form the sale and offer dates take.
	/// </summary>
	static int Ymd(int days) { return int.Parse(DateTime.Now.AddDays(days).ToString("yyyyMMdd")); }
	/// <summary>
	/// The game's own timestamp, so refill due times and offer ends are set on its clock.
	/// </summary>
	static int Now { get { return PlayerProgress.GetTimeStamp(); } }

	/// <summary>
	/// All ten achievement keys set to 0, in the form Pairs reads; tests append their own settings
	/// after it.
	/// </summary>
	static readonly string NoAchievements = string.Join(";", ("SoloStarIssues EarlyAchieverIssues NeedAHintStars BigSpenderCoins HalfwayThereIssues "
		+ "MovieStarMovies NameDropperCelebs SpecialOneSpecials MoneyCoins HintHoarderStars").Split(' ').Select(k => "Achievement" + k + "=0"));

	/// Answers the question on screen rightly, takes the fact off and continues from the completed-issue popup.
	static string AnswerLastQuestion()
	{
		// Game_Type_3 needs three right buttons, other types one; the indices are zero-based while
		// button names start at 1, hence b + 1.
		var d = Main.comp.GameData;
		int[] right = Main.comp.currentGameType == Main.GameType.Game_Type_3
			? new[] { d.correctAnswerButton1, d.correctAnswerButton2, d.correctAnswerButton3 } : new[] { d.correctAnswerButton1 };
		string output = "";
		foreach (int b in right) output += Run("tap Button" + (b + 1));
		// The touch after the answers takes the fact off and must leave the completed-issue popup
		// on top.
		output += Run("touch");
		Assert.Equal(PL.POPUP_COMPLETED_ISSUE, Top);
		return output + Run("tap YesButton", "wait 2");
	}

	// == Settings ================================================================

	[Fact]
	public void Settings_EachItemOpensItsPopup_BackAndXCloseInOrder()
	{
		Go();
		Run("tap MenuSettingsButton");
		Assert.Equal(PL.POPUP_SETTINGS, Top);
		var expected = new[] { "STORE", "ACHIEVEMENTS", "DAILY REWARD", "AUDIO", "CREDITS" };
		// Each of the five items opens a popup titled as listed, and back returns to the settings
		// list.
		for (int i = 0; i < expected.Length; i++)
		{
			Run("tap MenuItemObject " + i);
			Assert.Equal(expected[i], Text("textTop"));
			Assert.True(GameHost.IsActive("backButton"));
			Run("back");
			Assert.Equal("Settings", Text("textTop"));
		}
		// Item 0 opens the store and item 1 inside it the coin store; back steps one popup back, X
		// closes all.
		Run("tap MenuItemObject 0", "tap MenuItemObject 1");
		Assert.Equal(PL.POPUP_COINSTORE, Top);
		Run("tap backButton");
		Assert.Equal(PL.POPUP_STORE, Top);
		Run("tap XButton");
		Assert.False(Popup.comp.isPopupActive());
	}

	[Fact]
	public void AchievementTable_TenRowsWithPercentages_GreenAt100()
	{
		// The seed save holds 100 coins and 10 stars: a coin target of 100 puts row 8 at 100%, a
		// star target of 40 puts row 9 at 10 / 40 = 25%.
		Go(config: "AchievementMoneyCoins=100;AchievementHintHoarderStars=40");
		Run("tap MenuSettingsButton", "tap MenuItemObject 1");
		for (int i = 0; i < 10; i++)
		{
			Assert.False(string.IsNullOrEmpty(Text("AchievementTitleObject", i)));
			Assert.False(string.IsNullOrEmpty(Text("AchievementTextObject", i)));
		}
		Assert.Equal("100%", Text("AchievementPercentText", 8));
		Assert.Equal("25%", Text("AchievementPercentText", 9));
		// The finished row and the unfinished one are told apart by which colour channel holds
		// 0.825.
		Assert.Equal(0.825f, GameHost.Find("AchievementPercentObject", 8).GetComponent<Image>().color.g);
		Assert.Equal(0.825f, GameHost.Find("AchievementPercentObject", 9).GetComponent<Image>().color.r);
	}

	[Fact]
	public void DailyRewardTable_FiveDaysWithRewards_ComingDayMarked()
	{
		// At TodaysDayNum 2 of iteration 1 the next reward is day 1 * 5 + 2 + 1 = 8, in a table of
		// that iteration's days 6 to 10; the seed's LastPlayDate is today, so nothing is paid at
		// start.
		Go("TodaysDayNum=2;numRewardIterations=1");
		Run("tap MenuSettingsButton", "tap MenuItemObject 2");
		Assert.Equal("Tomorrow is reward day 8", Text("textMiddle"));
		Assert.Equal("Day 6", Text("AchievementTitleObject", 0));
		Assert.Equal("Day 10", Text("AchievementTitleObject", 4));	// the shown rows: 0, 2, .. 8
		Assert.Contains("30", Text("RewardTextObject", 4));
		// The flashing mark hangs under the fifth AchievementItemObject found.
		var mark = GameHost.Find("AchievementFlashingImageObject");
		Assert.Same(GameHost.Find("AchievementItemObject", 4), mark.transform.parent.gameObject);
	}

	[Fact]
	public void Audio_SlidersChangeVolumeAtOnce_SavedWhenPopupCloses()
	{
		Go();
		// The sliders act at once on the music source and the game's SFX volume.
		Run("tap MenuSettingsButton", "tap MenuItemObject 3", "slide MusicVolumeObject 0.2", "slide SFXVolumeObject 0.9");
		Assert.Equal(0.2f, Music.instance.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.9f, Main.comp.sfxVolume, 3);
		// Only closing the popup saves them, in thousandths: 0.2 becomes 200, 0.9 becomes 900;
		// after a restart the sliders come back at those values.
		Run("tap XButton");
		Assert.Equal(200, PlayerPrefs.GetInt("MusicVol"));
		Assert.Equal(900, PlayerPrefs.GetInt("SFXVol"));
		TestKit.Restart();
		Run("tap MenuSettingsButton", "tap MenuItemObject 3");
		Assert.Equal(0.2f, GameHost.Find("MusicVolumeObject").GetComponent<Slider>().value, 3);
		Assert.Equal(0.9f, GameHost.Find("SFXVolumeObject").GetComponent<Slider>().value, 3);
	}

	[Fact]
	public void CreditsAndMoreGames()
	{
		Go();
		Run("tap MenuSettingsButton", "tap MenuItemObject 4");
		Assert.EndsWith("\nVersion number: " + AndroidUtils.version, Text("CreditsObject"));
		Run("back");
		// Item 5 is tapped after going back to the settings list.
		Assert.Contains("show more apps", Run("tap MenuItemObject 5"));
	}

	[Fact]
	public void GooglePlay_SignInButton_ThenAchievements()
	{
		// With declineSignIn the game starts signed out, so settings show the sign-in button and
		// hide the achievements button until a sign-in tap.
		TestKit.Start(Save(), TestKit.Data(), options: new HostOptions { declineSignIn = true });
		Run("tap MenuSettingsButton");
		Assert.False(GameHost.IsActive("GamesCentreGoogle"));
		Assert.Contains("[PlayGameServices] signed in", Run("tap GamesCentreGoogleSign"));
		Run("tap XButton", "tap MenuSettingsButton");
		Assert.False(GameHost.IsActive("GamesCentreGoogleSign"));
		Assert.Contains("[PlayGameServices] showAchievements", Run("tap GamesCentreGoogle"));
	}

	// == Achievements ============================================================

	[Theory]
	[InlineData(100, true)]
	[InlineData(101, false)]
	public void Achievement_ReachedBackAtIssueSelect_PopupSavedReported(int coinsTarget, bool won)
	{
		// Against the seed's 100 coins a target of 100 is reached; 101 is not, since 100 / 101 is
		// about 99.01%, checked as 99. The star target of 40 gives 25% either way.
		Go(config: NoAchievements + ";AchievementMoneyCoins=" + coinsTarget + ";AchievementHintHoarderStars=40");
		// Achievements are checked on reaching issue select through the back button.
		Run("touch", "tap MenuBarBackButton");
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		Assert.Equal(won ? PL.POPUP_ACHIEVEMENT : PL.POPUP_NONE, Top);
		if (won)
		{
			Assert.Contains("Money Money Money", Text("BottomMessageBackground2"));
			// Only a reached achievement is stored and reported to PlayGameServices; both progress
			// values are mirrored in the lookup data's current values.
			Assert.Equal(1, PlayerPrefs.GetInt("AchievementsWon8"));
			Run("tap ButtonsGetMore 2");
			Assert.Equal(PL.POPUP_NONE, Top);
		}
		var maps = GoogleSocialGamingLookUpData.instance.achievements;
		Assert.Equal(won ? 100 : 99, Achievements.achievementPerCent[8]);
		Assert.Equal(25, (int)maps[9].currentValue);
		Assert.Equal(Achievements.achievementPerCent[8], (int)maps[8].currentValue);
		Assert.Equal(won, PlayGameServices.stubAchievements.ContainsKey(maps[8].google_id));
	}

	// == Daily reward ============================================================

	[Theory]
	[InlineData(0, 0, 5, 1, 0)]
	[InlineData(1, 2, 10, 2, 2)]
	[InlineData(4, 0, 30, 0, 1)]
	public void DailyReward_NewDayPaysThatDay_NotTwice(int day, int iterations, int stars, int nextDay, int nextIterations)
	{
		// LastPlayDate yesterday makes today a new day, so start pays the day set by TodaysDayNum.
		// Day 1 of iteration 2 is reward day 2 * 5 + 1 + 1 = 12, pays 10 stars and moves on to day
		// 2; day 4, the last, pays 30 and wraps to day 0 of the next iteration.
		Go("LastPlayDate=" + (Day - 1) + ";TodaysDayNum=" + day + ";numRewardIterations=" + iterations);
		Assert.Equal(PL.POPUP_DAILYREWARD, Top);
		Assert.Equal("Today is reward day " + (iterations * 5 + day + 1), Text("textMiddle"));
		Assert.Equal(10 + stars, PlayerProgress.GetNumStars());
		Assert.Equal(nextDay, PlayerProgress.GetTodaysDayNum());
		Assert.Equal(nextIterations, PlayerProgress.GetNumRewardIterations());
		Assert.Equal(Day, PlayerProgress.GetLastPlayDate());
		// A restart on the same day shows no popup and pays nothing more.
		TestKit.Restart();
		Assert.Equal(PL.POPUP_NONE, Top);
		Assert.Equal(10 + stars, PlayerProgress.GetNumStars());
	}

	// == Refill timers ===========================================================

	static int Secs(string mss) { var p = mss.Split(':'); return int.Parse(p[0]) * 60 + int.Parse(p[1]); }

	/// <summary>
	/// 10 coins and 5 stars gain three each; 24 and 49 stop at the caps of 25 and 50 after one; 30
	/// and 60 are already past them and stay. Coins due at -650, -350 and -50 s leave the next at
	/// +250 s; stars due at -1250, -650 and -50 s leave the next at +550 s.
	/// </summary>
	[Theory]
	[InlineData(10, 5, 13, 8)]
	[InlineData(24, 49, 25, 50)]
	[InlineData(30, 60, 30, 60)]
	public void Refill_OneEveryIntervalWhileClosed_TopBarShowsNext(int coins, int stars, int coinsAfter, int starsAfter)
	{
		// Coins every 300 s, stars every 600 s; each was due 650 s / 1250 s ago: three of each came back.
		Go("numCoins=" + coins + ";numStars=" + stars + ";TimeToNextCoin=" + (Now - 650) + ";TimeToNextStar=" + (Now - 1250),
			"TimeToNextCoin=300;TimeToNextStar=600");
		Run("wait 1");
		Assert.Equal(coinsAfter, PlayerProgress.GetNumCoins());
		Assert.Equal(starsAfter, PlayerProgress.GetNumStars());
		// The timers show only below the caps; the ranges allow for the wait and for time passed
		// during start.
		Assert.Equal(coinsAfter < 25, GameHost.IsActive("plus1CoinTimeObject"));
		Assert.Equal(starsAfter < 50, GameHost.IsActive("plus1StarTimeObject"));
		if (coinsAfter < 25) Assert.InRange(Secs(Text("plus1CoinTimeObject")), 235, 250);
		if (starsAfter < 50) Assert.InRange(Secs(Text("plus1StarTimeObject")), 535, 550);
	}

	[Fact]
	public void Refill_ADueTimeMoreThanAnIntervalAhead_IsPulledBack_NotPaid()
	{
		// As after the timestamp falls back at new year: both due times lie far ahead.
		Go("numCoins=10;numStars=5;TimeToNextCoin=" + (Now + 100000) + ";TimeToNextStar=" + (Now + 100000),
			"TimeToNextCoin=300;TimeToNextStar=600");
		Run("wait 1");
		Assert.Equal(10, PlayerProgress.GetNumCoins());
		Assert.Equal(5, PlayerProgress.GetNumStars());
		// Each due time is pulled back to one interval from now, so the bars read just under 300 s
		// and 600 s.
		Assert.InRange(Secs(Text("plus1CoinTimeObject")), 290, 300);
		Assert.InRange(Secs(Text("plus1StarTimeObject")), 590, 600);
	}

	// == Sales and offers ========================================================

	[Fact]
	public void Sale_StoresTopBarAndRepeatingPopup()
	{
		// The sale ends in 40 days, past the end of this month: the time left counts days, not date digits.
		Go(config: "SaleOn=1;SaleStartDate=" + Ymd(-1) + ";SaleEndDate=" + Ymd(40) + ";CoinsExtra=40;StarsExtra=60;"
			+ "IssuesCompleteBeforePromotingSale=0;timeBetweenSalePopUps=15");
		// With IssuesCompleteBeforePromotingSale at 0 the sale is promoted right at start.
		Assert.Equal(PL.POPUP_PROMOTE_A_SALE, Top);
		Assert.Equal("SALE!", Text("SaleSunburstTopMenuText"));
		Assert.StartsWith("Sale ends in:\n40 days, ", Text("SaleText3Object"));
		Run("tap SaleButton");
		Assert.Equal(PL.POPUP_STORE, Top);
		// The store bar shows StarsExtra's 60.
		Assert.Equal("60% EXTRA FREE", Text("SalesTextBar"));
		Assert.Contains("40 days,", Text("SalesClockBar"));
		Run("tap MenuItemObject 1");
		Assert.Equal(PL.POPUP_COINSTORE, Top);
		Assert.Equal("SALE!\n", Text("Sunburst2"));
		// Closed, the popup is back once timeBetweenSalePopUps of 15 s has passed: not after 5 s,
		// but after 17.
		Run("tap XButton", "wait 5");
		Assert.Equal(PL.POPUP_NONE, Top);
		Run("wait 12");
		Assert.Equal(PL.POPUP_PROMOTE_A_SALE, Top);
	}

	[Theory]
	[InlineData(1, 0, 0, true)]
	[InlineData(1, 1, 5, false)]
	[InlineData(1, -5, -1, false)]
	[InlineData(0, -1, 1, false)]
	public void Sale_OnlyWithinItsDates(int saleOn, int start, int end, bool on)
	{
		// A sale starting and ending today is on; one starting tomorrow or ended yesterday is off,
		// and SaleOn 0 turns it off even within its dates. A threshold of 99 keeps the popup away,
		// so only the flag and the top-bar sunburst are checked.
		Go(config: "SaleOn=" + saleOn + ";SaleStartDate=" + Ymd(start) + ";SaleEndDate=" + Ymd(end) + ";IssuesCompleteBeforePromotingSale=99");
		Assert.Equal(on, PlayerProgress.AreWeDoingSale());
		Assert.Equal(on, GameHost.IsActive("SaleSunburstTopMenu"));
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void Sale_PopupAfterEnoughIssues(int completed, bool popup)
	{
		// The next issue gets status 1, and the issues completed before it are counted against the
		// threshold of 3.
		Go(Done(completed) + "1", NoAchievements + ";SaleOn=1;SaleStartDate=" + Ymd(-1) + ";SaleEndDate=" + Ymd(1) + ";IssuesCompleteBeforePromotingSale=3");
		Assert.Equal(popup ? PL.POPUP_PROMOTE_A_SALE : PL.POPUP_NONE, Top);
	}

	/// <summary>
	/// Offers 1 and 2 are triggered by coins at 20 or below, 3 and 4 by stars at 10 or below; 2 and
	/// 4 also read the time since the last purchase.
	/// </summary>
	const string Offers = "SpecialOffer1Available=1;SpecialOffer2Available=1;SpecialOffer3Available=1;SpecialOffer4Available=1;"
		+ "SpecialOffer1CompletedIssues=0;SpecialOffer2CompletedIssues=0;SpecialOffer3CompletedIssues=0;SpecialOffer4CompletedIssues=0;"
		+ "SpecialOffer1LowCoinsThreshold=20;SpecialOffer2LowCoinsThreshold=20;SpecialOffer3LowStarsThreshold=10;SpecialOffer4LowStarsThreshold=10;"
		+ "SpecialOffer2TimeSinceLastPurchase=14;SpecialOffer4TimeSinceLastPurchase=14;SpecialOffer1TimeOnOffer=30";

	[Theory]
	[InlineData("numCoins=10;numStars=20", "", 1)]
	[InlineData("numCoins=21;numStars=20", "", 0)]
	[InlineData("numCoins=10;numStars=20;TotalCoinsPurchased=100;DateOfLastCoinsPurchase=-10000", "", 2)]
	[InlineData("numCoins=10;numStars=20;TotalCoinsPurchased=100;DateOfLastCoinsPurchase=-1", "", 0)]
	[InlineData("numCoins=10;numStars=10;SpecialOffer1LastDateOffered=-7", "", 3)]
	[InlineData("numCoins=10;numStars=20;SpecialOffer1LastDateOffered=-8", "", 1)]
	[InlineData("numStars=10;TotalStarsPurchased=50;DateOfLastStarsPurchase=-10000", "", 4)]
	[InlineData("numCoins=10", "SpecialOffer1CompletedIssues=1;SpecialOffer3CompletedIssues=1", 0)]
	public void Offer_ComesUnderItsConditions(string prefs, string config, int offer)
	{
		// Dates are given as days from today, in the yyyymmdd arithmetic the game uses.
		prefs = string.Join(";", Pairs(prefs).Select(p => p.Item1 + "=" + (p.Item1.Contains("Date") ? Ymd(0) + int.Parse((string)p.Item2) : p.Item2)));
		// In yyyyMMdd, -10000 gives the same date a year back and -1 the day before within the
		// month. Cases: low coins bring offer 1, 21 coins none; a coin purchase a year ago brings
		// offer 2, one yesterday none; offer 1 made 7 days back gives way to offer 3, made 8 days
		// back returns; one completed issue required with none done gives none.
		Go(prefs, NoAchievements + ";" + Offers + ";" + config);
		// The test counts on the offer popups being consecutive in the enum, so offer n is
		// POPUP_PROMOTE_OFFER1 + n - 1, and 0 means no popup.
		Assert.Equal(offer == 0 ? PL.POPUP_NONE : PL.POPUP_PROMOTE_OFFER1 + offer - 1, Top);
		Assert.Equal(offer == 1 || offer == 2, PlayerProgress.AreCoinsOnSpecialOffer());
		Assert.Equal(offer >= 3, PlayerProgress.AreStarsOnSpecialOffer());
	}

	[Fact]
	public void Offer_RunsForItsTimeThenEnds_YesLeadsToStore()
	{
		Go("numCoins=10;numStars=20", NoAchievements + ";" + Offers);
		Assert.Equal(PL.POPUP_PROMOTE_OFFER1, Top);
		// SpecialOffer1TimeOnOffer of 30 puts the end 30 * 60 = 1800 s ahead, less up to 10 s
		// passed during start.
		Assert.InRange(PlayerProgress.SpecialOfferTimeStamp - Now, 30 * 60 - 10, 30 * 60);
		Assert.StartsWith("Offer ends in:\n00:", Text("SaleText3Object"));
		Assert.Equal("OFFER!", Text("SaleSunburstTopMenuText"));
		Run("tap SaleButton");
		Assert.Equal(PL.POPUP_STORE, Top);
		Assert.Equal("50% EXTRA FREE", Text("SalesTextBar"));
		Run("tap MenuItemObject 1");
		Assert.Equal("OFFER!\n", Text("Sunburst2"));
		// To end the offer without waiting, the game is shut down, the end moved to a second ago
		// in its save, and started again on that save.
		GameHost.Shutdown();
		Edit(GameHost.options.save, "SpecialOfferTimeStamp=" + (Now - 1));
		TestKit.Start(GameHost.options.save, Engine.resourcesPath);
		Assert.False(PlayerProgress.AreWeDoingSaleOrOffer());
		Assert.Equal(PL.POPUP_NONE, Top);
	}

	// == Rating ==================================================================

	[Theory]
	[InlineData(4, 0, true)]
	[InlineData(4, 1, false)]
	[InlineData(3, 0, false)]
	public void Rating_AfterEveryFifthIssue_PaysOnce(int issue, int rated, bool asks)
	{
		// The issue is at its last question (status = question number + 1; a special has 15).
		Go(Done(issue) + (issue % 5 == 4 ? 15 : 10) + ";NoMoreRateThisApp=" + rated, NoAchievements + ";rateusRewardStars=7");
		Run("touch");
		int stars = PlayerProgress.GetNumStars();
		string output = AnswerLastQuestion();
		// Index 4, a special, asks for a rating unless already rated; index 3 doesn't ask. Every
		// case gains 1 + 2 stars, plus rateusRewardStars' 7 only when asked.
		Assert.Equal(asks, output.Contains("OpenURL market://details?id="));
		Assert.Equal(stars + 1 + 2 + (asks ? 7 : 0), PlayerProgress.GetNumStars());
		// Asking sets NoMoreRateThisApp, so the rating reward is paid once.
		Assert.Equal(asks || rated == 1, PlayerProgress.GetNoMoreRateThisApp());
	}
}
