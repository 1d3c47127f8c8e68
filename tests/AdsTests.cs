// Ads, analytics, sharing, notifications and the back key, played through the host as a player would.
// Issue 4 is opened, or issue 1 resumed at its last question, by setting the issue's status through
// PlayerProgress before tapping, as a resumed save would have it.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so each test gets its own
/// cover server and WWW_REDIRECT setting, and the variable is put back when the test ends.
/// </summary>
public class AdsTests : IDisposable
{
	// The covers the game fetches when an issue opens come from this local server.
	readonly TestKit.Server covers = new TestKit.Server();
	/// <summary>
	/// WWW reads WWW_REDIRECT on every request, so the value from before the constructor is kept
	/// for Dispose to restore; restoring null leaves the variable unset.
	/// </summary>
	readonly string oldRedirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
	/// <summary>
	/// Served as the issue 1 cover and later compared byte for byte with the file the game saves,
	/// so the test sees the download stored unchanged.
	/// </summary>
	static readonly byte[] coverBytes = { 137, 80, 78, 71, 13, 10, 26, 10, 1, 2, 3 };

	public AdsTests()
	{
		covers.files["/images/Issue1.png"] = coverBytes;
		// With the value "content.example=" plus the server address, a request for a
		// content.example URL goes to the local server with the same path and query, e.g.
		// /images/Issue1.png, the key registered just above.
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "content.example=" + covers.url);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", oldRedirect);
		covers.Dispose();
	}

	/// <summary>
	/// Runs the commands in order through the host and returns its text output, which the tests
	/// search for log lines.
	/// </summary>
	static string Go(params string[] commands) { return GameHost.RunAll(commands); }

	/// Starts a new game at issue select; issue 4 open or not, ads on or off, with these config values.
	static string Start(bool issue4Open, bool adsOff = false, params (string, object)[] config)
	{
		string o = TestKit.Start(null, TestKit.Data(config));
		// Progress indices are zero-based here: 3 is issue 4, as the 0 in CompleteIssue1 is issue
		// 1.
		if (issue4Open) PlayerProgress.UpdateIssueStatus(3, 0);
		if (adsOff) PlayerProgress.SetNoAdverts(1);
		return o + Go("wait 1");
	}

	/// Issue 1 (back to it, when issue select has moved on) resumed at its last question, a question naming
	/// three people: answered, then the fact touched away, which brings on the completed-issue popup.
	static string CompleteIssue1()
	{
		// Per the summary, issueNumber 1 is the case where issue select has moved on from issue 1;
		// only then is a swipe down sent, otherwise nothing.
		string o = SelectIssue2.comp.issueNumber == 1 ? Go("swipe down") : "";
		// Set after the swipe and before the touch that opens the issue, so the issue opens at the
		// resumed question.
		PlayerProgress.UpdateIssueStatus(0, 10);
		o += Go("touch", "wait 1");
		var d = Main.comp.GameData;
		// The answer indices are zero-based while the buttons are named from 1, so index 0 taps
		// Button1; all three correct people are tapped.
		foreach (int b in new[] { d.correctAnswerButton1, d.correctAnswerButton2, d.correctAnswerButton3 })
			o += Go("tap Button" + (b + 1));
		// The touch after the answers dismisses the fact, and the last wait leaves time for the
		// completed-issue popup to come on.
		return o + Go("wait 1", "touch", "wait 1");
	}

	static bool InQuestion()
	{
		var m = Main.comp;
		// A question is on screen when any of the seven game screens is active.
		return new[] { m.GameScreen1, m.GameScreen2, m.GameScreen3, m.GameScreen4, m.GameScreen5, m.GameScreen6, m.GameScreen7 }.Any(g => g.activeSelf);
	}

	/// <summary>
	/// A day number in which one less stands for the day before; SetLastPlayDate(Today - 1) makes
	/// the last play yesterday, which brings on the daily reward.
	/// </summary>
	static int Today { get { return 365 * DateTime.Now.Year + DateTime.Now.DayOfYear; } }

	// == Interstitials ========================================================

	[Fact]
	public void Interstitial_ShowsOnReturnToIssueSelect_ThenTheAchievementCheckGoesOn()
	{
		Start(issue4Open: true);
		CompleteIssue1();
		// Yes on the completed-issue popup goes back to issue select, where the interstitial
		// starts at once and no popup is up while it shows.
		string o = Go("tap YesButton");
		Assert.Contains("[Chartboost] show interstitial LevelComplete", o);
		Assert.True(Main.comp.showingChartboost);
		Assert.False(Popup.comp.isPopupActive());
		// The two-second wait outlasts the stub's one-second show, so its dismiss and close events
		// have come and the achievement check held back until then has run.
		o = Go("wait 2", "screen");
		Assert.Contains("[Chartboost] closed interstitial LevelComplete", o);
		Assert.False(Main.comp.showingChartboost);
		Assert.Contains("LOG_EVENT \"FE_ACHIEVEMENT_COMPLETED\"", o);
		Assert.Contains("ACHIEVEMENT UNLOCKED!", o);
		// Showing removed the location from the stub's cache, so a cached interstitial here means
		// the game asked for a new one after the close.
		Assert.True(CBManager.system.IsInterstitialCached("LevelComplete"));
	}

	/// <summary>
	/// Three cases: issue 4 closed gives no ad; issue 4 open with ads on gives the ad; issue 4 open
	/// with ads off gives no ad.
	/// </summary>
	[Theory]
	[InlineData(false, false, false)]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	public void Interstitial_OnlyOnceIssue4IsOpen_AndWhileAdsAreOn(bool issue4Open, bool adsOff, bool shown)
	{
		string o = Start(issue4Open, adsOff);
		// The interstitial is cached at start in every case, so only the show depends on issue 4
		// and the ads setting.
		Assert.True(CBManager.system.IsInterstitialCached("LevelComplete"));
		// Opens an issue, leaves it through the menu bar's back button and waits long enough for
		// the ad to start.
		o = Go("touch", "wait 1", "tap MenuBarBackButton", "wait 2");
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		Assert.Equal(shown, o.Contains("[Chartboost] show interstitial LevelComplete"));
	}

	// == Banner ===============================================================

	[Fact]
	public void Banner_ShowsOnceIssue4IsOpen_ChangesEvery30s_GoesForGoodWhenAdsGoOff()
	{
		string o = Start(issue4Open: false);
		Assert.DoesNotContain("load banner", o + Go("wait 1"));
		// Opening issue 4 mid-run is enough: after the next wait the banner is loaded and shown at
		// the bottom.
		PlayerProgress.UpdateIssueStatus(3, 0);
		o = Go("wait 1");
		Assert.Contains("[AMASystem] LOAD_AND_SHOW_BANNER_BEGIN Bottom", o);
		Assert.True(AMAManager.system.isShowingBanner);
		// After 30 seconds the banner is removed and a new one shown, so isShowingBanner is true
		// again after the change.
		o = Go("wait 30");
		Assert.Contains("[AMASystem] REMOVE_BANNER", o);
		Assert.Contains("[AmazonAds] banner shown", o);
		Assert.True(AMAManager.system.isShowingBanner);

		// A paid purchase turns the ads off: the banner goes at once and never comes back.
		Billing.Store.stubPaidForTests = true;
		// Without stubPaidForTests the store answers every purchase UserCancelled, so it is set
		// first; buying the first item from the star button's store then sets no-ads to 1.
		o = Go("tap MenuStarButton", "tap PurchaseButton 0", "wait 2");
		Assert.Equal(1, PlayerProgress.GetNoAdverts());
		Assert.Contains("[AmazonAds] banner closed", o);
		Assert.False(AMAManager.system.isShowingBanner);
		// Waiting past another 30-second cycle shows no new banner load.
		Assert.DoesNotContain("load banner", Go("wait 31"));
	}

	// == Analytics ============================================================

	[Fact]
	public void Analytics_StartServices_ThenEventsWithTheirParameters()
	{
		// With play false the start stays before the play button: services start and Tapjoy is
		// asked for the balance, but the user info is sent only once play is tapped.
		string o = TestKit.Start(null, TestKit.Data(("VungleGender", 1), ("VungleAge", 33)), play: false);
		Assert.Contains("gender=Male age=33", o);
		Assert.Contains("[TJSystem] INIT_END success=True", o);
		Assert.Contains("[TJSystem] REQUEST_CURRENCY_BALANCE_BEGIN", o);
		Assert.DoesNotContain("SET_USER_INFO", o);
		o = Go("tap PlayButton", "wait 1");
		Assert.Contains("[FAASystem] SET_USER_INFO \"" + UnityEngine.SystemInfo.deviceUniqueIdentifier + "\"", o);

		// The parameters every game analytics event carries here, built from the same values the
		// game reads.
		string common = "playerID=" + UnityEngine.SystemInfo.deviceUniqueIdentifier + " AorB=" + PlayerProgress.GetAorB() + " ABTestNumber=1";
		// Settings, then the store item in it, then the stars item in the store, each logging its
		// own event.
		o = Go("tap MenuSettingsButton", "tap MenuItemObject 0", "tap MenuItemObject 0");
		Assert.Contains("LOG_EVENT \"FE_STORE_MENU_CLICKED\" timed=False " + common, o);
		Assert.Contains("LOG_EVENT \"FE_STORE_STARS_CLICKED\" timed=False " + common, o);

		Billing.Store.stubPaidForTests = true;
		o = Go("tap PurchaseButton 0", "wait 2");
		string stars = "Total Stars=" + PlayerProgress.GetNumStars();
		Assert.Contains("LOG_EVENT \"FE_STARS_PURCHASED_ITEM1\" timed=False " + common + " " + stars, o);
		Assert.Contains("[FB] LogAppEvent FE_STARS_PURCHASED_ITEM1 3 {playerID=", o);
		// Days since first played is 0 because this test started a fresh game.
		Assert.Matches("LOG_EVENT \"FE_PURCHASE_MADE\" .* Days since first played=0 PurchaseID=StarsPack1", o);
	}

	// == Sharing ==============================================================

	[Fact]
	public void Share_PostsTheIssue_HidesTheButtons_AndPaysTheFirstPost()
	{
		Start(issue4Open: false);
		CompleteIssue1();
		// The server records requests on its own thread, so the list is read under its lock; the
		// last one must be the issue 1 cover.
		lock (covers.asked) Assert.Equal("/images/Issue1.png", covers.asked.Last());
		Assert.Equal(coverBytes, File.ReadAllBytes(Path.Combine(UnityEngine.Application.persistentDataPath, "puzzleImage.png")));
		int stars = PlayerProgress.GetNumStars(), coins = PlayerProgress.GetNumCoins();

		// The wait outlasts the stub share's one-second delay, so the post lands and its reward is
		// paid before the checks.
		string o = Go("tap FacebookButtonObject", "wait 2");
		Assert.Contains("[FB] ShareLink", o);
		Assert.Contains("\"Wow! I just completed issue 1 of ", o);
		// The post links to the cover's cdn.example address, not to the local server the download
		// was redirected to.
		Assert.Contains("It's Free!\" https://cdn.example/images/Issue1.png", o);
		Assert.Contains("[FB] shared, post 1", o);
		Assert.False(GameHost.IsActive("FacebookButtonObject"));
		Assert.Equal(stars + 2, PlayerProgress.GetNumStars());

		o = Go("tap TwitterButtonObject");
		Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=I%27ve%20completed%20issue%201%20in%20", o);
		Assert.False(GameHost.IsActive("TwitterButtonObject"));
		// Each post pays 2 stars, so two posts give 4, and coins stay as they were.
		Assert.Equal(stars + 4, PlayerProgress.GetNumStars());
		Assert.Equal(coins, PlayerProgress.GetNumCoins());
	}

	[Fact]
	public void Share_Reward_StarsFirst_NothingAgainThatDay_CoinsAfterTheNextDailyReward()
	{
		Start(issue4Open: false);
		CompleteIssue1();
		Assert.Equal("+2", GameHost.TextOf("FacebookRewardText"));
		int stars = PlayerProgress.GetNumStars();
		// Takes both rewards, goes back to issue select and waits, so the next completion on the
		// same day finds them already claimed.
		Go("tap FacebookButtonObject", "tap TwitterButtonObject", "wait 2", "tap YesButton", "wait 2", "tap ButtonsGetMore 2", "wait 1");
		Assert.Equal(stars + 4, PlayerProgress.GetNumStars());

		// The same day: the posts go out, unpaid.
		CompleteIssue1();
		Assert.False(GameHost.IsActive("FacebookRewardObject"));
		stars = PlayerProgress.GetNumStars();
		int coins = PlayerProgress.GetNumCoins();
		string o = Go("tap FacebookButtonObject", "tap TwitterButtonObject", "wait 2");
		Assert.Contains("[FB] ShareLink", o);
		Assert.Equal(stars, PlayerProgress.GetNumStars());
		Assert.Equal(coins, PlayerProgress.GetNumCoins());

		// The next day's reward allows the posts' reward again, now in coins.
		PlayerProgress.SetLastPlayDate(Today - 1);
		Go("tap YesButton", "wait 2");
		Assert.Equal(Popup.popuplist.POPUP_DAILYREWARD, Popup.comp.getCurrentPopupID());
		// The back key closes the daily reward popup before the issue is completed again.
		Go("back", "wait 1");
		CompleteIssue1();
		Assert.Equal("+20", GameHost.TextOf("FacebookRewardText"));
		stars = PlayerProgress.GetNumStars();
		coins = PlayerProgress.GetNumCoins();
		Go("tap FacebookButtonObject", "tap TwitterButtonObject", "wait 2");
		Assert.Equal(stars, PlayerProgress.GetNumStars());
		// After the daily reward each post pays 20 coins instead of stars, so both posts give 40
		// and no stars.
		Assert.Equal(coins + 40, PlayerProgress.GetNumCoins());
	}

	// == Notifications ========================================================

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DailyReward_SchedulesTheReminders_AndTheSaleEndNotice_KeepingTheLastOne(bool sale)
	{
		// The sale ends in 40 days, past the end of this month.
		Start(false, false, ("SaleOn", sale ? 1 : 0), ("SaleEndDate", int.Parse(DateTime.Now.AddDays(40).ToString("yyyyMMdd"))));
		PlayerProgress.SetLastPlayDate(Today - 1);
		string o = Go("wait 1");
		Assert.Equal(Popup.popuplist.POPUP_DAILYREWARD, Popup.comp.getCurrentPopupID());
		// Collects each scheduled delay in seconds, in the order logged.
		var scheduled = Regex.Matches(o, @"scheduleNotification (\d+) in (\d+)s").Select(m => long.Parse(m.Groups[2].Value)).ToList();
		// The first three delays are one, two and seven days: 86400, 2 × 86400 and 7 × 86400.
		Assert.Equal(new long[] { 86400, 172800, 604800 }, scheduled.Take(3));
		// A running sale adds one more, the notice of its end.
		Assert.Equal(sale ? 4 : 3, scheduled.Count);
		// Each new one cancels the one before: only the last is kept.
		var ev = Regex.Matches(o, @"\[Etcetera\] (\w)\w+Notification (\d+)").Select(m => m.Groups[1].Value + m.Groups[2].Value).ToList();
		// Anything logged before the first schedule is dropped, so the check starts from it.
		ev = ev.Skip(ev.FindIndex(e => e[0] == 's')).ToList();
		var ids = ev.Where(e => e[0] == 's').Select(e => e.Substring(1)).ToList();
		// Each schedule after the first must follow a cancel of the one before, e.g. ids 5, 6, 7
		// give s5, c5, s6, c6, s7.
		Assert.Equal(ids.SelectMany((id, i) => i == 0 ? new[] { "s" + id } : new[] { "c" + ids[i - 1], "s" + id }), ev);
		// The sale-end notice must fall in a one-day window beginning an hour short of 40 days.
		if (sale) Assert.InRange(scheduled[3], 40 * 86400 - 3600, 41 * 86400 - 3600);
		// The stub drops a notification on cancel, so only the last one scheduled is left.
		var kept = Assert.Single(Prime31.EtceteraAndroid.stubScheduled);
		// Its text is the run-out message when a sale is on, otherwise the one under
		// localnotificationnaglongtimeMess.
		Assert.Equal(Supersonic.TextHandler.GetString(sale ? "localnotificationrunoutMess" : "localnotificationnaglongtimeMess"), kept.subtitle);
	}

	// == The back key =========================================================

	[Fact]
	public void BackKey_InAPopupChain_GoesBackOne_ThenClosesTheFirst()
	{
		Start(issue4Open: false);
		Go("tap MenuSettingsButton", "tap MenuItemObject 0");
		Assert.Equal(Popup.popuplist.POPUP_STORE, Popup.comp.getCurrentPopupID());
		// Back from the store returns to settings, which opened it, and the popup chain stays up.
		Go("back");
		Assert.Equal(Popup.popuplist.POPUP_SETTINGS, Popup.comp.getCurrentPopupID());
		Assert.True(Popup.comp.isPopupActive());
		Go("back");
		Assert.False(Popup.comp.isPopupActive());
		// Back at the first popup of the chain only closes it and does not quit.
		Assert.False(UnityEngine.Engine.quitRequested);
	}

	[Theory]
	[InlineData("question")]
	[InlineData("fact")]
	[InlineData("completed issue")]
	[InlineData("popup in a question")]
	public void BackKey_InAnIssue(string state)
	{
		Start(issue4Open: false);
		if (state == "completed issue") CompleteIssue1();
		else
		{
			Go("touch", "wait 1");
			if (state == "fact") Go("tap Button" + (Main.comp.GameData.correctAnswerButton1 + 1), "wait 1");
			if (state == "popup in a question") Go("tap MenuSettingsButton");
		}
		// The fact's touch box is up only in the fact state; a popup is up only after a completed
		// issue or with settings opened in a question.
		Assert.Equal(state == "fact", Main.comp.TouchBox.activeSelf);
		Assert.Equal(state == "completed issue" || state == "popup in a question", Popup.comp.isPopupActive());
		string o = Go("back", "wait 2", "screen");
		// Only a popup opened in a question keeps the player there, as back just closes the popup;
		// in every other state back returns to issue select.
		bool stays = state == "popup in a question";
		Assert.Equal(!stays, Main.comp.IssueSelect2.activeSelf);
		Assert.Equal(stays, InQuestion());
		// After the first completed issue, its achievement's popup comes on at issue select.
		Assert.Equal(state == "completed issue", Popup.comp.isPopupActive());
		Assert.DoesNotContain("Completed!", o);
		Assert.False(UnityEngine.Engine.quitRequested);
	}
}
