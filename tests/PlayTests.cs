// Playing issues through the host: the question screens of kinds 1-5 (6 and 7 are only answered on the way),
// right and wrong answers, the fact box, rewards, completing an issue, issue select (swipe, locks, unlock
// costs, specials) and leaving and resuming a question.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through GameHost and TestKit and reads its state by reflection on
/// Main, the GameScreenN components and Questions. xUnit builds a new instance for every test and
/// disposes it afterwards, so every test runs with the redirect set and ends with the host shut
/// down, whether it passed or failed.
/// </summary>
public class PlayTests : IDisposable
{
	// The issue cover the game fetches on opening an issue goes to a closed local port, not out.
	readonly string oldRedirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");

	public PlayTests()
	{
		// Set in the constructor, so it is in place before any test method calls TestKit.Start.
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "content.example=http://127.0.0.1:1");
	}

	public void Dispose()
	{
		GameHost.Shutdown();
		// A null value removes the variable, so a run that began without it also ends without it.
		Environment.SetEnvironmentVariable("WWW_REDIRECT", oldRedirect);
	}

	// == Reading the game ======================================================

	static Main M { get { return Main.comp; } }
	/// <summary>
	/// The enum's value plus one is the kind used in the GameScreenN and QuestionTypeN names; for
	/// example, Game_Type_3 gives 3 if the enum counts from zero, as this code assumes.
	/// </summary>
	static int Kind { get { return (int)M.currentGameType + 1; } }
	static int Num { get { return M.GameData.num; } }
	static int Issue { get { return SelectIssue2.comp.issueNumber; } }
	static int Coins { get { return PlayerProgress.GetNumCoins(); } }
	static int Stars { get { return PlayerProgress.GetNumStars(); } }
	/// <summary>
	/// This gives the answer buttons per kind and is indexed by Kind, so entry 0 is unused: kind 3,
	/// the nine-picture screen, has 9 and kind 5 has 6.
	/// </summary>
	static readonly int[] buttonsOfKind = { 0, 4, 4, 9, 4, 6, 4 };

	static GameObject ScreenOf(int kind)
	{
		// This reads Main's public field named GameScreen plus the kind, so a kind of 3 reads
		// GameScreen3.
		return (GameObject)typeof(Main).GetField("GameScreen" + kind).GetValue(M);
	}

	static bool OnQuestion
	{
		// This is false when none of the seven screens is active, for example on issue select or
		// under the completed-issue popup.
		get { return Enumerable.Range(1, 7).Any(k => ScreenOf(k).activeSelf); }
	}

	static object Comp(string field)
	{
		// The component type has the same name as Main's field, GameScreen plus Kind, and is
		// looked up in Main's assembly; its public fields, such as Button2 or Incorrect2, are read
		// from the active screen's instance.
		var t = typeof(Main).Assembly.GetType("GameScreen" + Kind);
		return t.GetField(field).GetValue(ScreenOf(Kind).GetComponent(t));
	}

	static bool Shown(string field)
	{
		// This only works for fields that hold GameObjects, such as Incorrect1 or Correct3.
		return ((GameObject)Comp(field)).activeSelf;
	}

	/// The current question's column in the data.
	static string Data(string column)
	{
		// QuestionTypeN is an array on Questions.comp indexed by numInTypeList; the row's column
		// is a public string field read by name, such as "celeb2".
		var list = (Array)typeof(Questions).GetField("QuestionType" + Kind).GetValue(Questions.comp);
		var q = list.GetValue(M.GameData.numInTypeList);
		return (string)q.GetType().GetField(column).GetValue(q);
	}

	/// What answer button b (0-based) shows: its answer text, or its picture.
	static string Label(int b)
	{
		var button = (Button)Comp("Button" + (b + 1));
		var text = button.GetComponentInChildren<Text>();
		// When a button has no child Text, or its text is empty, its sprite name stands in, so
		// picture answers compare with the data's picture names.
		return text != null && text.text != "" ? text.text : button.GetComponent<Image>().sprite.name;
	}

	static string Picture(string field)
	{
		return ((Button)Comp(field)).GetComponent<Image>().sprite.name;
	}

	static string[] Layout()
	{
		// Labels come in button order, which is what the resume tests compare before and after a
		// restart.
		return Enumerable.Range(0, buttonsOfKind[Kind]).Select(Label).ToArray();
	}

	static bool[] Marks()
	{
		// Entry b is true where Incorrect(b+1) shows on the screen.
		return Enumerable.Range(1, buttonsOfKind[Kind]).Select(b => Shown("Incorrect" + b)).ToArray();
	}

	static int[] RightButtons()
	{
		var d = M.GameData;
		// Kind 3 has three right pictures and every other kind has one; indices are 0-based, and
		// Tap adds one.
		return Kind == 3 ? new[] { d.correctAnswerButton1, d.correctAnswerButton2, d.correctAnswerButton3 } : new[] { d.correctAnswerButton1 };
	}

	static int WrongButton()
	{
		// This is the lowest button that is not right: with right buttons {0} it gives 1, and with
		// {1} it gives 0.
		return Enumerable.Range(0, buttonsOfKind[Kind]).First(b => !RightButtons().Contains(b));
	}

	// == Playing ===============================================================

	static void Tap(int b)
	{
		// Button indices are 0-based here while the scene's names start at 1, so b = 0 taps
		// Button1.
		GameHost.Run("tap Button" + (b + 1));
	}

	/// Answers the current question right: its right buttons, or the name spelled on the anagram's letters.
	static void AnswerRight()
	{
		if (Kind != 7)
		{
			foreach (int b in RightButtons()) Tap(b);
			return;
		}
		var tray = M.LetterButtons.transform;
		// Uppercasing and dropping spaces turns "Ava Stone" into "AVASTONE"; a tapped letter
		// leaves the tray, so a repeated letter finds the next button that shows it.
		foreach (char c in Data("answer").ToUpper().Replace(" ", ""))
		{
			int i = Enumerable.Range(0, tray.childCount).First(k => tray.GetChild(k).gameObject.activeSelf
				&& tray.GetChild(k).GetComponentInChildren<Text>().text == "" + c);
			GameHost.Run("tap LetterButton " + i);
		}
	}

	/// Answers right and touches the fact box (after each answer, check); returns how many questions were
	/// played to the completed popup.
	static int PlayToEnd(Action check = null)
	{
		int n = 0;
		// The cap of 20 ends the loop if questions never stop; an ordinary issue returns 10.
		while (OnQuestion && n < 20)
		{
			AnswerRight();
			if (check != null) check();
			// Touching dismisses the fact box, which brings the next question or, after the last,
			// the completed-issue popup.
			GameHost.Run("touch");
			n++;
		}
		return n;
	}

	static Popup.popuplist CurrentPopup
	{
		// POPUP_NONE stands for no active popup, so asserts can compare the result without a
		// separate check.
		get { return Popup.comp.isPopupActive() ? Popup.comp.getCurrentPopupID() : Popup.popuplist.POPUP_NONE; }
	}

	static PopupMisc ShownPopup
	{
		// Whichever of the two popup objects is active is read, and Popup2 is used when Popup1 is
		// not.
		get { return (Popup.comp.Popup1.activeSelf ? Popup.comp.Popup1 : Popup.comp.Popup2).GetComponent<PopupMisc>(); }
	}

	/// A save whose player has completed issues before first (status 22) and opened first at status.
	static void Progress(int first, int status)
	{
		// Status 22 marks completed, 0 an issue unlocked but not opened, and n+1 a resume at
		// question n; StartAt(1, 0) therefore leaves issue 0 completed and issue 1 waiting to be
		// opened.
		for (int i = 0; i < first; i++) PlayerProgress.UpdateIssueStatus(i, 22);
		PlayerProgress.UpdateIssueStatus(first, status);
	}

	static void StartAt(int first, int status, string data = null)
	{
		// With play false the game stops short of play, so the progress can be written before
		// PlayButton brings issue select up with it.
		TestKit.Start(data: data, play: false);
		Progress(first, status);
		GameHost.Run("tap PlayButton");
	}

	// == Jobs ==================================================================

	[Fact]
	public void EachKindShowsItsQuestion_WrongMarksAndBlocks_RightShowsTheFact_TouchBringsTheNext()
	{
		// The bundled pool runs through the kinds in order: issue 1 starts with kinds 1 to 5.
		TestKit.Start();
		// Touching opens the middle cover, issue 1, at its question 0.
		GameHost.Run("touch");
		for (int q = 0; q < 5; q++)
		{
			Assert.Equal(q, Num);
			Assert.Equal(q + 1, Kind);
			// Exactly one of the seven screens is active, and it is the screen of the current
			// kind.
			Assert.Equal(new[] { ScreenOf(Kind) }, Enumerable.Range(1, 7).Select(ScreenOf).Where(g => g.activeSelf));
			Assert.Equal(Data("question"), GameHost.TextOf("TextWhite"));
			// The buttons show the data's answers, the right one(s) (the first column(s)) where the game says.
			string first = Kind == 2 || Kind == 4 ? "answer" : "celeb";
			var right = RightButtons().Select(Label).OrderBy(s => s);
			// Both sides are sorted, because the buttons' positions are the game's choice.
			Assert.Equal(Enumerable.Range(1, RightButtons().Length).Select(i => Data(first + i)).OrderBy(s => s), right);
			Assert.Equal(Enumerable.Range(1, buttonsOfKind[Kind]).Select(i => Data(first + i)).OrderBy(s => s), Layout().OrderBy(s => s));
			if (Kind == 2) Assert.Equal(Data("celeb"), Picture("CelebImage"));
			string clue = Kind == 4 ? "celeb" : "image";
			// Kinds 4 and 5 show two clue pictures: kind 4 takes them from celeb1 and celeb2, kind
			// 5 from image1 and image2.
			if (Kind >= 4) Assert.Equal((Data(clue + 1), Data(clue + 2)), (Picture("CelebImage1"), Picture("CelebImage2")));

			int coins = Coins, stars = Stars, wrong = WrongButton();
			Tap(wrong);
			Assert.True(Shown("Incorrect" + (wrong + 1)) && Shown("OverlayWhite" + (wrong + 1)));
			// A second tap on the same wrong button still leaves a single mark and no fact box.
			Tap(wrong);
			Assert.Single(Marks(), m => m);
			Assert.False(M.FactBox.activeSelf);

			AnswerRight();
			Assert.All(RightButtons(), b => Assert.True(Shown("Correct" + (b + 1))));
			Assert.True(M.FactBox.activeSelf);
			Assert.Equal(Data("fact"), GameHost.TextOf("FactBoxText"));
			// The coins and stars stay unchanged because a wrong try came first.
			Assert.Equal((coins, stars), (Coins, Stars));

			GameHost.Run("touch");
			Assert.False(M.FactBox.activeSelf);
		}
		// After five questions the sixth is kind 6.
		Assert.Equal(6, Kind);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ARightAnswerPaysOnlyOnTheFirstTry(bool wrongFirst)
	{
		TestKit.Start(data: TestKit.Data(("RewardNumOfCoins", 7), ("RewardNumOfStars", 3)));
		GameHost.Run("touch");
		if (wrongFirst) Tap(WrongButton());
		int coins = Coins, stars = Stars;
		AnswerRight();
		// Only a first try pays: with 7 coins and 3 stars configured, the totals rise by 7 and 3,
		// or by nothing.
		int pay = wrongFirst ? 0 : 1;
		Assert.Equal((coins + 7 * pay, stars + 3 * pay), (Coins, Stars));
		Assert.Equal(!wrongFirst, M.RewardStars.activeSelf);
		if (!wrongFirst) Assert.Equal(("+7", "+3"), (GameHost.TextOf("RewardNumCoins"), GameHost.TextOf("RewardNumStars")));
		// The issue's status moves past the answered question either way: a resume starts at the next.
		Assert.Equal(2, PlayerProgress.GetIssueStatus(0));
	}

	[Fact]
	public void CompletingIssue1_ShowsItsCoverAndRewardsOnce_YesReturnsWithIssue2Open()
	{
		TestKit.Start(data: TestKit.Data(("RewardNumOfStars", 1), ("RewardNumOfCoins", 5), ("IssueRewardNumOfStars", 4), ("IssueRewardNumOfCoins", 30)));
		GameHost.Run("touch");
		int coins = Coins, stars = Stars;
		// The issue's status is one more than the question to resume at, 21 once the last is answered.
		Assert.Equal(10, PlayToEnd(() => Assert.Equal(Num < 9 ? Num + 2 : 21, PlayerProgress.GetIssueStatus(0))));
		Assert.Equal(Popup.popuplist.POPUP_COMPLETED_ISSUE, CurrentPopup);
		var pm = ShownPopup;
		// The cover's sprite is the issue's random order plus one, so an order of 6 shows
		// "Issue7".
		Assert.Equal("Issue" + (PlayerProgress.getIssueRandOrder(0) + 1), pm.IssueCoverImage.sprite.name);
		Assert.True(pm.RewardEffects.activeSelf);
		Assert.Equal(("4", "30"), (pm.IssueCompletedRewardStars.text, pm.IssueCompletedRewardCoins.text));
		// Ten first-try answers (1 star, 5 coins each) and the issue's reward.
		Assert.Equal((coins + 50 + 30, stars + 10 + 4), (Coins, Stars));
		Assert.Equal(22, PlayerProgress.GetIssueStatus(0));
		// Completing issue 0 unlocks the next issue but does not open it.
		Assert.Equal(0, PlayerProgress.GetIssueStatus(1));

		GameHost.Run("tap YesButton");
		GameHost.Wait(2);
		// Up to five achievement popups that come up on the way back are dismissed.
		for (int i = 0; i < 5 && CurrentPopup == Popup.popuplist.POPUP_ACHIEVEMENT; i++) GameHost.Run("tap ButtonsGetMore");
		Assert.True(M.IssueSelect2.activeSelf);
		Assert.Equal(1, Issue);
		Assert.Equal("COST FREE!", SelectIssue2.comp.bottomTextMiddleCircle.text);
		// The totals have not changed since the completed popup, so the rewards were paid only
		// once.
		Assert.Equal((coins + 80, stars + 14), (Coins, Stars));

		GameHost.Run("touch");
		Assert.Equal(1, PlayerProgress.GetIssueStatus(1));
		Assert.True(OnQuestion);
		// Issue 1's question 0 is slot 10 of AllQuestionList, so its kind comes from that slot.
		Assert.Equal((0, (int)Questions.comp.AllQuestionList[10].gameType + 1), (Num, Kind));
	}

	[Fact]
	public void IssueSelect_SwipesBetweenIssues_ALockedIssueShowsLockedAndDoesNotOpen()
	{
		// Issue 1 is open, so issue 2 is the first locked one.
		StartAt(1, 0);
		Assert.Equal(1, Issue);
		GameHost.Run("swipe up");
		Assert.Equal(2, Issue);
		// In these tests element 3 of issueWrapperImage, like BonusSticker[3], is read for the
		// selected issue.
		Assert.Equal("IssueLocked", SelectIssue2.comp.issueWrapperImage[3].sprite.name);
		Assert.Equal("", SelectIssue2.comp.bottomTextMiddleCircle.text);
		GameHost.Run("touch");
		Assert.False(OnQuestion);
		// Touching a locked issue leaves it at -1 and stays on issue select.
		Assert.Equal(-1, PlayerProgress.GetIssueStatus(2));

		GameHost.Run("swipe down");
		GameHost.Run("swipe down");
		Assert.Equal(0, Issue);
		// A completed issue shows its cover instead of the wrapper.
		Assert.Equal("Issue" + (PlayerProgress.getIssueRandOrder(0) + 1), SelectIssue2.comp.issueWrapperImage[3].sprite.name);
		Assert.Equal("PLAY!", SelectIssue2.comp.bottomTextMiddleCircle.text);
	}

	[Theory]
	[InlineData(0, "COST FREE!", true)]
	[InlineData(10, "COST 10     ", true)]
	[InlineData(11, "COST 11     ", false)]
	public void OpeningAnIssue_PaysItsCostInStars_OrOffersTheStarStore(int cost, string label, bool opens)
	{
		// CostToOpen1 prices issue 1 against 10 starting stars: a cost of 10 is just affordable
		// and leaves 0, while 11 is refused.
		StartAt(1, 0, TestKit.Data(("CostToOpen1", cost), ("StartNumStars", 10)));
		Assert.Equal(label, SelectIssue2.comp.bottomTextMiddleCircle.text);
		Assert.Equal(cost > 0, SelectIssue2.comp.middleCircleStar.activeSelf);
		int stars = Stars;
		GameHost.Run("touch");
		Assert.Equal(opens, OnQuestion);
		Assert.Equal(opens ? 1 : 0, PlayerProgress.GetIssueStatus(1));
		Assert.Equal(opens ? stars - cost : stars, Stars);
		if (opens) return;

		// When the player cannot pay, the unlock popup appears, and its Yes leads to the star
		// store.
		Assert.Equal(Popup.popuplist.POPUP_UNLOCK_ISSUE, CurrentPopup);
		GameHost.Run("tap YesButton");
		Assert.Equal(Popup.popuplist.POPUP_STARSTORE, CurrentPopup);
	}

	[Fact]
	public void LeavingMidQuestion_ReturnsToIssueSelect_AndTappingAgainResumesIt()
	{
		TestKit.Start();
		GameHost.Run("touch");
		// Question 0 is answered and dismissed, so the screen is on question 1, which is kind 2.
		AnswerRight();
		GameHost.Run("touch");
		int wrong = WrongButton();
		Tap(wrong);
		var layout = Layout();
		GameHost.Run("tap MenuBarBackButton");
		Assert.False(OnQuestion);
		Assert.True(M.IssueSelect2.activeSelf);

		GameHost.Run("touch");
		Assert.Equal((1, 2), (Num, Kind));
		Assert.Equal(layout, Layout());
		// Only the wrong button's mark is back among the four buttons.
		Assert.Equal(Enumerable.Range(0, 4).Select(b => b == wrong), Marks());
		// The wrong try is remembered: no reward for the right answer now.
		int coins = Coins;
		AnswerRight();
		Assert.True(M.FactBox.activeSelf);
		Assert.Equal(coins, Coins);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	[InlineData(4)]
	public void StartingAgain_ResumesTheSameQuestion_WithItsLayoutAndWrongMarks(int question)
	{
		TestKit.Start();
		GameHost.Run("touch");
		while (Num < question)
		{
			AnswerRight();
			GameHost.Run("touch");
		}
		int wrong = WrongButton();
		Tap(wrong);
		// On the nine-picture screen, one of the three right pictures too.
		if (Kind == 3) Tap(RightButtons()[0]);
		var layout = Layout();
		var marks = Marks();
		// Every entry is false unless the kind is 3.
		var found = Enumerable.Range(1, 9).Select(b => Kind == 3 && Shown("Correct" + b)).ToArray();

		// The restart keeps the save, and touching resumes the same question.
		TestKit.Restart();
		GameHost.Run("touch");
		Assert.Equal(question, Num);
		Assert.Equal(layout, Layout());
		Assert.Equal(marks, Marks());
		Assert.Equal(found, Enumerable.Range(1, 9).Select(b => Kind == 3 && Shown("Correct" + b)));
		int coins = Coins;
		// On kind 3 only the right pictures not yet found are tapped.
		foreach (int b in RightButtons().Where(b => Kind != 3 || !found[b])) Tap(b);
		Assert.True(M.FactBox.activeSelf);
		Assert.Equal(coins, Coins);
	}

	[Fact]
	public void ACompletedIssue_ReplaysFromItsFirstQuestion_WithNoRewards()
	{
		// Issue 1 is in progress at question 0, so swiping down reaches the completed issue 0.
		StartAt(1, 1);
		GameHost.Run("swipe down");
		Assert.Equal(0, Issue);
		int coins = Coins, stars = Stars;
		GameHost.Run("touch");
		Assert.Equal((0, 1), (Num, Kind));
		// A replay runs all ten questions from question 0.
		Assert.Equal(10, PlayToEnd());
		Assert.Equal(Popup.popuplist.POPUP_COMPLETED_ISSUE, CurrentPopup);
		Assert.False(ShownPopup.RewardEffects.activeSelf);
		Assert.Equal((coins, stars), (Coins, Stars));
		Assert.Equal(22, PlayerProgress.GetIssueStatus(0));
	}

	// == Rules =================================================================

	[Theory]
	[InlineData(3, 10, 30)]
	[InlineData(4, 15, 40)]
	[InlineData(5, 10, 55)]
	public void AnIssuesQuestions_AreItsSlots_TheSpecialsBeforeItHoldingFiveMore(int issue, int length, int firstSlot)
	{
		StartAt(issue, 1);
		// The sticker marks every fifth issue, index 4, 9 and so on.
		Assert.Equal(issue % 5 == 4, SelectIssue2.comp.BonusSticker[3].activeSelf);
		GameHost.Run("touch");
		Assert.Equal(issue, SelectIssue2.comp.getIssueSelected());
		Assert.Equal(length, M.GameData.numQuestionsThisGame);
		Assert.Equal(Questions.comp.issueQuestionList.Skip(firstSlot).Take(length), M.GameData.questionList.Take(length));
		// Slots wrap around AllQuestionList, so a slot past its end takes its kind from the start.
		Assert.Equal((int)Questions.comp.AllQuestionList[firstSlot % Questions.comp.AllQuestionList.Length].gameType + 1, Kind);
	}
}
