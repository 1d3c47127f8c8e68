// Question kinds 6 (a picture with four text answers) and 7 (the anagram, with its letter and clue hints), played
// through the host: answered right and wrong, hints paid and refused, resumed after a restart, and taken off.
using System.IO;
using System.Linq;
using Xunit;
using UnityEngine;

/// <summary>
/// The data is reordered so issue 1 opens on a type-6 question followed by the type-7 anagram, and
/// each test plays from there; the clue constants are the texts the anagram row gives its three
/// clue hints.
/// </summary>
public class QuestionScreenTests
{
	/// <summary>
	/// These are shown in this order as Nugget1Text to Nugget3Text, one for each clue hint bought.
	/// </summary>
	const string Clue1 = "Star of Midnight Harbor", Clue2 = "Began acting at seven", Clue3 = "Her surname is a rock";

	/// The bundled data (with these config values) whose first type-6 and type-7 rows are moved to the front,
	/// so issue 1 opens with them: its question 0 is type 6, question 1 the anagram (name may replace AVASTONE).
	static string Data(string name = null, params (string key, object value)[] config)
	{
		// TestKit.Data writes the config values and returns the data directory that holds
		// CN_Questions.txt.
		string dir = TestKit.Data(config);
		string file = Path.Combine(dir, "CN_Questions.txt");
		var lines = File.ReadAllLines(file).ToList();
		// Rows begin with their type and a tab, so these find the first type-6 and first type-7
		// rows.
		int i6 = lines.FindIndex(l => l.StartsWith("6\t")), i7 = lines.FindIndex(l => l.StartsWith("7\t"));
		// Only a whole tab-delimited AVASTONE field is replaced, so name may hold spaces, as in
		// "AVA STONE MARSHLAND".
		var first = new[] { lines[i6], lines[i7].Replace("\tAVASTONE\t", "\t" + (name ?? "AVASTONE") + "\t") };
		// The type-6 row comes first and the type-7 row second, and the other rows keep their
		// order.
		File.WriteAllLines(file, first.Concat(lines.Where((l, i) => i != i6 && i != i7)));
		return dir;
	}

	/// Starts on a new save and taps the middle cover: issue 1's saved question comes on.
	static void Play(string data)
	{
		// The data directory is passed as the second positional argument.
		TestKit.Start(null, data);
		GameHost.Run("touch");
	}

	static void AnswerRight()
	{
		var d = Main.comp.GameData;
		// Kind 3 needs its three right pictures; every other kind needs one button, and the touch
		// then dismisses the fact box.
		if (Main.comp.currentGameType == Main.GameType.Game_Type_3)
			GameHost.RunAll("tap Button" + (d.correctAnswerButton1 + 1), "tap Button" + (d.correctAnswerButton2 + 1), "tap Button" + (d.correctAnswerButton3 + 1));
		else GameHost.Run("tap Button" + (d.correctAnswerButton1 + 1));
		GameHost.Run("touch");
	}

	static string RightButton { get { return "Button" + (Main.comp.GameData.correctAnswerButton1 + 1); } }
	/// <summary>
	/// This picks the next button round the four: right Button1 gives Button2, and right Button4
	/// gives (4 % 4) + 1, Button1, so it never equals the right button.
	/// </summary>
	static string WrongButton { get { return "Button" + ((Main.comp.GameData.correctAnswerButton1 + 1) % 4 + 1); } }

	/// Taps, for each letter of word, the first letter button still in the tray showing it.
	static void Spell(string word)
	{
		foreach (char c in word)
		{
			// All 24 tray buttons are scanned; a button tapped earlier is inactive and is skipped.
			int i = Enumerable.Range(0, 24).First(k => GameHost.IsActive("LetterButton", k) && GameHost.TextOf("LetterButton", k) == c.ToString());
			GameHost.Run("tap LetterButton " + i);
		}
	}

	/// The shown answer slots' letters, '_' for an empty one.
	static string Row()
	{
		// Only active slots count, so the row is as long as the answer's letters: eight for
		// AVASTONE.
		return string.Concat(Enumerable.Range(0, 24).Where(k => GameHost.IsActive("AnswerSlot", k))
			.Select(k => string.IsNullOrEmpty(GameHost.TextOf("AnswerSlot", k)) ? "_" : GameHost.TextOf("AnswerSlot", k)));
	}

	/// The letters of the tray (a dot for a letter button that is not there) and of the slots.
	static string Tray()
	{
		// This always gives 24 characters, so two trays compare position by position.
		return string.Concat(Enumerable.Range(0, 24).Select(k => GameHost.IsActive("LetterButton", k) ? GameHost.TextOf("LetterButton", k) : "."));
	}

	static int Coins { get { return PlayerProgress.GetNumCoins(); } }
	static int Stars { get { return PlayerProgress.GetNumStars(); } }

	// == Jobs =================================================================

	[Fact]
	public void Issue1_ReachesType6And7_AnsweredRight_PaysOnAFirstTry()
	{
		// Kind 6 is reached in the bundled order after five answers, at question 5.
		Play(TestKit.Data());
		for (int i = 0; i < 5; i++) AnswerRight();
		Assert.Equal(Main.GameType.Game_Type_6, Main.comp.currentGameType);
		Assert.Equal("Which film is this?", GameHost.TextOf("TextWhite"));
		Assert.Equal("FilmMidnightHarbor", GameHost.Find("CelebImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Equal("Midnight Harbor", GameHost.TextOf(RightButton));
		int coins = Coins, stars = Stars, movies = PlayerProgress.GetNumMoviesIdentified();
		GameHost.Run("tap " + RightButton);
		Assert.Equal("Midnight Harbor is set in a fishing town.", GameHost.TextOf("FactBoxText"));
		// Question 5 leaves status 7, a resume at question 6.
		Assert.Equal((coins + 5, stars + 1, movies + 1, 7), (Coins, Stars, PlayerProgress.GetNumMoviesIdentified(), PlayerProgress.GetIssueStatus(0)));

		string output = GameHost.Run("touch");
		// Exactly one output line brings on screen 7.
		Assert.Single(output.Split('\n'), l => l.Contains("BringOnGameScreen7"));
		Assert.False(Main.comp.GameScreen6.activeSelf);
		Assert.Equal(6, Main.comp.GameData.num);
		Assert.Equal("________", Row());
		int celebs = PlayerProgress.GetNumCelebsIdentified();
		Spell("AVASTONE");
		Assert.Equal(1, GameScreen7.comp.AnagramSolvedStatus);
		Assert.Equal("Ava Stone has a pet tortoise called Pebble.", GameHost.TextOf("FactBoxText"));
		// The totals count from before the type-6 answer: 5 coins and 1 star for each of the two
		// questions, so +10 and +2.
		Assert.Equal((coins + 10, stars + 2, celebs + 1, 8), (Coins, Stars, PlayerProgress.GetNumCelebsIdentified(), PlayerProgress.GetIssueStatus(0)));
	}

	[Fact]
	public void Type6_WrongAnswer_MarksThatButton_RightOneThenPaysNothing()
	{
		Play(Data());
		Assert.Equal(Main.GameType.Game_Type_6, Main.comp.currentGameType);
		int coins = Coins, stars = Stars;
		// k is the number after "Button", so "Button3" gives "3".
		string wrong = WrongButton, k = wrong.Substring(6);
		GameHost.Run("tap " + wrong);
		Assert.True(GameHost.IsActive("Incorrect" + k) && GameHost.IsActive("OverlayWhite" + k));
		GameHost.Run("tap " + wrong);
		Assert.False(GameHost.IsActive("FactBox"));
		GameHost.Run("tap " + RightButton);
		Assert.True(GameHost.IsActive("FactBox"));
		// A status of 2 means the issue resumes at question 1.
		Assert.Equal((coins, stars, 2), (Coins, Stars, PlayerProgress.GetIssueStatus(0)));
		GameHost.Run("touch");
		Assert.Equal(Main.GameType.Game_Type_7, Main.comp.currentGameType);
	}

	[Fact]
	public void Type7_WrongRow_MarksWrong_LettersCanBeChanged_RightRowPaysNothing()
	{
		Play(Data());
		AnswerRight();
		int coins = Coins, stars = Stars;
		// OVASTANE uses the same letters as AVASTONE, so it can be spelled from the tray.
		Spell("OVASTANE");
		Assert.Equal("OVASTANE", Row());
		Assert.True(GameHost.IsActive("Incorrect"));
		Assert.Equal(0, GameScreen7.comp.AnagramSolvedStatus);
		string tray = Tray();
		// Tapping a filled slot empties it and puts its letter back in the tray, one fewer dot.
		GameHost.Run("tap AnswerSlot 0");
		Assert.Equal("_VASTANE", Row());
		Assert.False(GameHost.IsActive("Incorrect"));
		Assert.Equal(tray.Count(c => c == '.') - 1, Tray().Count(c => c == '.'));
		for (int s = 1; s < 8; s++) GameHost.Run("tap AnswerSlot " + s);
		Assert.Equal("________", Row());
		Spell("AVASTONE");
		Assert.Equal(1, GameScreen7.comp.AnagramSolvedStatus);
		Assert.True(GameHost.IsActive("FactBox"));
		// A status of 3 means the issue resumes at question 2.
		Assert.Equal((coins, stars, 3), (Coins, Stars, PlayerProgress.GetIssueStatus(0)));
	}

	// == Hints ================================================================

	[Theory]
	[InlineData("AVASTONE", 1)]
	[InlineData("AVA STONE MARSHLAND", 2)]
	public void LetterHint_CostsCoins_PlacesGetNumberOfHintsRightLetters(string name, int placed)
	{
		// A single hint places 1 letter of the eight-letter name and 2 of the seventeen-letter
		// one, at 7 coins each.
		Play(Data(name, ("NumCoinsNeededForAHintLetter", 7)));
		AnswerRight();
		int coins = Coins, used = PlayerProgress.GetNumCoinsUsed();
		GameHost.Run("tap LetterHint");
		// doingHint is back at 0 once the hint has been placed.
		Assert.Equal((coins - 7, used + 7, 0), (Coins, PlayerProgress.GetNumCoinsUsed(), GameScreen7.comp.doingHint));
		Assert.Equal(placed, GameScreen7.comp.GetNumberOfHints());
		string letters = name.Replace(" ", "");
		// For AVASTONE with 1 letter placed, the row reads "A_______".
		Assert.Equal(letters.Substring(0, placed) + new string('_', letters.Length - placed), Row());
		// Tapping a hinted slot does not take its letter out.
		GameHost.Run("tap AnswerSlot 0");
		Assert.Equal(letters.Substring(0, 1), Row().Substring(0, 1));
		// A wrong letter where the next hint goes is swapped for the right one.
		GameHost.Run("tap LetterButton " + Enumerable.Range(0, 24).First(k => GameHost.IsActive("LetterButton", k) && GameHost.TextOf("LetterButton", k)[0] != letters[placed]));
		GameHost.Run("tap LetterHint");
		// Two hints fill 2 * placed slots and cost 14 coins.
		Assert.Equal(letters.Substring(0, 2 * placed), Row().Substring(0, 2 * placed));
		Assert.Equal(coins - 14, Coins);
	}

	[Fact]
	public void ClueHint_CostsStars_ShowsTheCluesInOrder_UpToThree()
	{
		// Three clues at 2 stars cost 6 of the 10 starting stars.
		Play(Data(null, ("NumStarsNeededForAHintClue", 2), ("StartNumStars", 10)));
		AnswerRight();
		int stars = Stars, used = PlayerProgress.GetNumStarsUsed();
		var clues = new[] { Clue1, Clue2, Clue3 };
		for (int n = 1; n <= 3; n++)
		{
			Assert.True(GameHost.IsActive("NuggetHintObject"));
			GameHost.Run("tap NuggetHint");
			Assert.Equal((stars - 2 * n, used + 2 * n, 0), (Stars, PlayerProgress.GetNumStarsUsed(), GameScreen7.comp.doingNuggetHint));
			for (int k = 1; k <= 3; k++)
				Assert.Equal(k <= n ? clues[k - 1] : null, GameHost.TextOf("Nugget" + k + "Text"));
		}
		// After the third clue the hint button goes.
		Assert.False(GameHost.IsActive("NuggetHintObject"));
	}

	[Theory]
	[InlineData("LetterHint", "NumCoinsNeededForAHintLetter", Popup.popuplist.POPUP_MORE_COINS, Popup.popuplist.POPUP_COINSTORE)]
	[InlineData("NuggetHint", "NumStarsNeededForAHintClue", Popup.popuplist.POPUP_MORE_STARS, Popup.popuplist.POPUP_STARSTORE)]
	public void Hint_ThePlayerCannotPay_BringsTheMorePopup(string hint, string cost, Popup.popuplist more, Popup.popuplist store)
	{
		// A cost of 1000 is beyond the starting coins and stars.
		Play(Data(null, (cost, 1000)));
		AnswerRight();
		int coins = Coins, stars = Stars;
		GameHost.Run("tap " + hint);
		Assert.Equal(more, Popup.comp.getCurrentPopupID());
		Assert.Equal((coins, stars, 0, 0), (Coins, Stars, GameScreen7.comp.doingHint, GameScreen7.comp.doingNuggetHint));
		Assert.Equal("________", Row());
		Assert.False(GameHost.IsActive("Nugget1"));
		// ButtonsGetMore 1 opens the store, and back closes every popup.
		GameHost.Run("tap ButtonsGetMore 1");
		Assert.Equal(store, Popup.comp.getCurrentPopupID());
		GameHost.Run("back");
		Assert.False(Popup.comp.isPopupActive());
		// A second tap asks for more again rather than paying.
		GameHost.Run("tap " + hint);
		Assert.Equal(more, Popup.comp.getCurrentPopupID());
	}

	// == Resume and taking off ================================================

	[Fact]
	public void Type7_ResumedAfterRestart_SameLettersSlotsCluesAndWrongMark()
	{
		Play(Data());
		AnswerRight();
		// The letter hint places A and the clue hint shows Clue1; spelling VA then fills the row
		// to AVA.
		GameHost.RunAll("tap LetterHint", "tap NuggetHint");
		Spell("VA");
		string tray = Tray(), row = Row();
		Assert.Equal("AVA_____", row);
		TestKit.Restart();
		GameHost.Run("touch");
		Assert.Equal(Main.GameType.Game_Type_7, Main.comp.currentGameType);
		Assert.Equal((tray, row, Clue1), (Tray(), Row(), GameHost.TextOf("Nugget1Text")));
		Assert.False(GameHost.IsActive("Nugget2"));
		// The hinted A stays put after the restart as well.
		GameHost.Run("tap AnswerSlot 0");
		Assert.Equal("AVA_____", Row());

		// A full wrong row comes back marked, and solving it then pays nothing.
		Spell("SNOTE");
		TestKit.Restart();
		GameHost.Run("touch");
		// AVA plus SNOTE fills all eight slots with a wrong row.
		Assert.Equal("AVASNOTE", Row());
		Assert.True(GameHost.IsActive("Incorrect"));
		int coins = Coins;
		// Slots 3 to 7 are cleared, keeping the hinted A and the spelled VA.
		for (int s = 3; s < 8; s++) GameHost.Run("tap AnswerSlot " + s);
		Spell("STONE");
		Assert.Equal(1, GameScreen7.comp.AnagramSolvedStatus);
		Assert.Equal(coins, Coins);
	}

	[Fact]
	public void Type6_ResumedAfterRestart_SameAnswersAndWrongMark()
	{
		Play(Data());
		string wrong = WrongButton, right = RightButton;
		GameHost.Run("tap " + wrong);
		// These are the four answer texts, Answer1 to Answer4.
		var answers = Enumerable.Range(1, 4).Select(k => GameHost.TextOf("Answer" + k)).ToArray();
		TestKit.Restart();
		GameHost.Run("touch");
		Assert.Equal(Main.GameType.Game_Type_6, Main.comp.currentGameType);
		Assert.Equal(answers, Enumerable.Range(1, 4).Select(k => GameHost.TextOf("Answer" + k)).ToArray());
		// The right answer sits on the same button after the restart.
		Assert.Equal(right, RightButton);
		Assert.True(GameHost.IsActive("Incorrect" + wrong.Substring(6)));
		int coins = Coins;
		GameHost.Run("tap " + right);
		Assert.Equal(coins, Coins);
	}

	[Fact]
	public void Type6_TakesItselfOffOnce_BackButtonReturnsToIssueSelect()
	{
		Play(Data());
		string output = GameHost.Run("tap MenuBarBackButton");
		Assert.Single(output.Split('\n'), l => l.Contains("TakeOffGameScreen6"));
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		Assert.False(Main.comp.GameScreen6.activeSelf);
		// The return to issue select leaves both flags cleared.
		Assert.Equal((0, false), (Main.comp.backToIssueSelectFlag, Main.comp.nextQuestionFlag));

		GameHost.Run("touch");
		Assert.Equal((Main.GameType.Game_Type_6, 0), (Main.comp.currentGameType, Main.comp.GameData.num));
		// Back from the fact view: the fact goes, the screen goes, and the issue resumes at the next question.
		GameHost.RunAll("tap " + RightButton, "tap MenuBarBackButton");
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		Assert.False(Main.comp.GameScreen6.activeSelf);
		GameHost.Run("touch");
		Assert.Equal((Main.GameType.Game_Type_7, 1), (Main.comp.currentGameType, Main.comp.GameData.num));
	}
}
