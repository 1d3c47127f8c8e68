// The rules the game's jobs rest on: the text table, the config, the exchange rows, the question lines and the
// issue slots, each met as the running game reaches them.
using System;
using System.IO;
using System.Linq;
using Supersonic;
using UnityEngine;
using Xunit;

public class RuleTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance of this class for each test and disposes it afterwards, so every
	/// test ends with the host shut down and the next test's Start begins from nothing.
	/// </summary>
	public void Dispose()
	{
		GameHost.Shutdown();
	}

	/// A data folder (both groups reading the same files) with file name replaced by these lines.
	static string DataWith(string name, params string[] lines)
	{
		// Copy of the bundled data in which group B already reads group A's config, text and
		// exchange files; only the named file is then overwritten.
		string data = TestKit.Data();
		File.WriteAllLines(Path.Combine(data, name + ".txt"), lines);
		// CN_Questions gets no _B copy, while the other names are written to both group files, so
		// the test holds whichever group the game picks.
		if (name != "CN_Questions") File.WriteAllLines(Path.Combine(data, name + "_B.txt"), lines);
		return data;
	}

	[Fact]
	public void TextTable_TakesTheLanguageColumn_AndAnUnknownKeyGivesEmpty()
	{
		string data = TestKit.Data();
		string[] lines = File.ReadAllLines(Path.Combine(data, "CN_Text.txt"));
		// A column before ENGLISH, the continue label's row without its English column, and no play label.
		var table = lines.Where(l => !l.StartsWith("playMess\t"))
			.Select(l => { var c = l.Split('\t'); return c[0] + "\t" + (c[0] == "KEY" ? "FRENCH" : "fr " + c[1]) + "\t" + c[1]; })
			.Select(l => l.StartsWith("continueMess\t") ? "continueMess\tcontinuez" : l).ToArray();
		// Both group files get the same table, so the result does not depend on the A/B group.
		File.WriteAllLines(Path.Combine(data, "CN_Text.txt"), table);
		File.WriteAllLines(Path.Combine(data, "CN_Text_B.txt"), table);
		TestKit.Start(data: data);

		// "Issue" rather than "fr Issue" shows the column is found by its header name, not by its
		// position.
		Assert.Equal("Issue", GameHost.TextOf("topTextCircles", 0));
		Assert.Equal("Issues", GameHost.TextOf("topTextCircles", 1));
		// With the playMess row removed, the Play label comes out empty instead of throwing.
		Assert.Equal("", GameHost.TextOf("bottomTextMiddleCircle"));
		Assert.Equal("", TextHandler.GetString("noSuchKeyMess"));
		// A row too short to reach the ENGLISH column also yields empty text.
		Assert.Equal("", GameHost.Find("YesButtonText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Stars", TextHandler.GetString("starsMess"));
		// Keys match regardless of case: "ISSUEMESS" finds the issueMess row.
		Assert.Equal("Issue", TextHandler.GetString("ISSUEMESS"));
	}

	[Fact]
	public void Config_SkipsCommentsIgnoresKeyCaseAndTabRuns_AndFollowsTheGroup()
	{
		string data = TestKit.Data();
		// Each group file gets its own coin count, 321 for A and 654 for B, so the value read
		// shows which file the picked group used.
		foreach (var (file, coins) in new[] { ("CN_Config", 321), ("CN_Config_B", 654) })
		{
			var lines = File.ReadAllLines(Path.Combine(data, file + ".txt"))
				.Where(l => !l.StartsWith("StartNumCoins\t") && !l.StartsWith("StartNumStars\t")).ToList();
			// A line starting with "//" is skipped, so 999 must never be read.
			lines.Add("//StartNumCoins\t999");
			// A lowercase key followed by two tabs must still be found, with the empty field
			// between the tabs not taken as the value.
			lines.Add("startnumcoins\t\t" + coins);
			lines.Add("STARTNUMSTARS\t42\t7");
			File.WriteAllLines(Path.Combine(data, file + ".txt"), lines);
		}
		TestKit.Start(data: data);

		int expected = PlayerProgress.GetAorB() == 0 ? 321 : 654;
		Assert.Equal(expected, PlayerProgress.GetNumCoins());
		Assert.Equal(expected.ToString(), GameHost.TextOf("numCoinsText"));
		// The first value column gives the stars: 42.
		Assert.Equal(42, PlayerProgress.GetNumStars());
		// The second argument picks the value column: index 1 reads the 7 after the 42.
		Assert.Equal(7, ConfigHandler.GetInt("StartNumStars", 1));
		// An unknown key gives 0 as a number and an empty string as text.
		Assert.Equal(0, ConfigHandler.GetInt("NoSuchSetting"));
		Assert.Equal("", ConfigHandler.GetString("NoSuchSetting"));
	}

	[Fact]
	public void Exchange_KeepsHashRows_AndLooksUpByPackNumberAndProductId()
	{
		// Only rows starting with "#\t" count: the stars9 row without it and the comment and blank
		// lines are dropped, leaving seven items.
		string data = DataWith("CN_Exchange",
			"// type, price tier, currency, item id, base, extra, name, name2",
			"",
			"#\tBuy_Coins\t1\tUSD\tcom.example.quiz.coins1\t200\t0\tcoinpack1Mess\tcoinpack1bMess",
			"#\tBuy_Stars\t2\tUSD\tcom.example.quiz.stars1\t30\t5\tstarpack1Mess\tstarpack1bMess",
			"Buy_Stars\t1\tUSD\tcom.example.quiz.stars9\t999\t0\tstarpack3Mess\tstarpack3bMess",
			"#\tBuy_Special\t2\tUSD\tdrq.iap.special.removeads\t0\t0\tremoveadsMess\tremoveadsbMess",
			"#\tBuy_Stars\t4\tUSD\tcom.example.quiz.stars2\t70\t10\tstarpack2Mess\tstarpack2bMess",
			"#\tBuy_Coins\t2\tUSD\tcom.example.quiz.coins2\t500\t100\tcoinpack2Mess\tcoinpack2bMess",
			"#\tBuy_Stars\t6\tUSD\tcom.example.quiz.stars3\t120\t40\tstarpack3Mess\tstarpack3bMess",
			"#\tBuy_Coins\t3\tUSD\tcom.example.quiz.coins3\t1200\t400\tcoinpack3Mess\tcoinpack3bMess");
		string output = TestKit.Start(data: data) + GameHost.Wait(1);

		var ex = Exchange.comp;
		Assert.Equal(8 - 1, ex.HowManyItems());
		Assert.Equal(3, ex.HowManyStarItems());
		Assert.Equal(3, ex.HowManyCoinItems());
		Assert.Equal(1, ex.HowManySpecialItems());
		// Main asks the store for the rows' ids in file order.
		Assert.Contains("REQUEST_BEGIN \"com.example.quiz.coins1\", \"com.example.quiz.stars1\", \"drq.iap.special.removeads\", "
			+ "\"com.example.quiz.stars2\", \"com.example.quiz.coins2\", \"com.example.quiz.stars3\", \"com.example.quiz.coins3\"", output);
		// Pack numbers are zero-based within each kind, in file order: star pack 1 is stars2 and
		// coin pack 2 is coins3.
		Assert.Equal("com.example.quiz.stars2", ex.GetItemIDForStarsPackNumber(1));
		Assert.Equal("com.example.quiz.coins3", ex.GetItemIDForCoinsPackNumber(2));
		// Base plus extra: stars2 gives 70 + 10 = 80, and coins2 gives 500 + 100 = 600.
		Assert.Equal(80, ex.GetStarsForItemNumber(1));
		Assert.Equal(600, ex.GetCoinsForItemNumber(1));
		// The second argument picks the name column: 1 gives the second name, coinpack2bMess.
		Assert.Equal("coinpack2bMess", ex.getNameStringFromProductID("com.example.quiz.coins2", 1));
		// The special row's id reports non-consumable, while a star row's id reports consumable.
		Assert.False(ex.getConsumableFromProductID("drq.iap.special.removeads"));
		Assert.True(ex.getConsumableFromProductID("com.example.quiz.stars1"));

		// The star store shows the star rows in order: name, base amount, the cheapest pack's rate at this
		// pack's price tier, and the store's price for the row's id.
		GameHost.Run("tap MenuStarButton");
		Assert.Equal(TextHandler.GetString("starpack2Mess"), GameHost.TextOf("PurchaseButton", 1));
		Assert.Equal("70", GameHost.TextOf("PurchaseButtonRightAmountText", 1));
		// The cheapest star pack gives 30 at tier 2, which is 15 per tier: at stars2's tier 4 that
		// is 60, and at stars3's tier 6 it is 90.
		Assert.Equal("60", GameHost.TextOf("PurchaseButtonLeftAmountText", 1));
		Assert.Equal("90", GameHost.TextOf("PurchaseButtonLeftAmountText", 2));
		Assert.Equal("$1.99", GameHost.TextOf("PurchaseButtonCostText", 1));
	}

	const string Header = "kind\tcolumns";
	/// <summary>
	/// The first column is the kind. The header and the blank line give no question. The first
	/// kind-2 row has no fact column, and the kind-4 row ends in an empty one.
	/// </summary>
	static readonly string[] Pool = {
		Header,
		"1\tWhich of these is Ava Stone?\tAvaStone\tNinaCrane\tRubyHale\tIvyLane\tA fact.",
		"2\tNinaCrane\tWho is this?\tNina Crane\tRuby Hale\tIvy Lane\tMaya Sol",
		"3\tPick three\tNinaCrane\tIvyLane\tMayaSol\tAvaStone\tLeoMarsh\tOwenBlake\tRubyHale\tHugoPike\tCoraBell\tThree fact.",
		"",
		"4\tWhich film?\tAvaStone\tLeoMarsh\tMidnight Harbor\tSilver Road\tThe Last Orchard\tPaper Kings\t",
		"5\tWho is the sibling?\tRubyHale\tHugoPike\tLilaRowe\tZaraQuinn\tCoraBell\tEllaWren\tIvyLane\tMayaSol\tFive fact.",
		"6\tFilmSilverRoad\tWhich film is this?\tSilver Road\tRed Meadow\tWinter Signal\tThe Last Orchard\tSix fact.",
		"7\tLeoMarsh\tLEOMARSH\tOnce a lifeguard\tCo-star of Ava Stone\tA star sign\tSeven fact.",
		"2\tOwenBlake\tWho is this?\tOwen Blake\tMax Dune\tDan Orr\tFinn Cole\tTwo fact.",
	};

	[Fact]
	public void Questions_ParseTheSevenKinds_FactNullWhenAbsent_AndFillTheIssueSlots()
	{
		TestKit.Start(data: DataWith("CN_Questions", Pool));
		var q = Questions.comp;

		Assert.Equal(8, q.AllQuestionList.Length);
		// gameType is zero-based, so adding 1 gives back the file's first column.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 2 }, q.AllQuestionList.Select(e => (int)e.gameType + 1));
		// numInTypeList is the row's place within its own kind's list, so the second kind-2 row
		// gets 1.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 1 }, q.AllQuestionList.Select(e => e.numInTypeList));
		Assert.Equal("AvaStone", q.QuestionType1[0].celeb1);
		Assert.Equal("Nina Crane", q.QuestionType2[0].answer1);
		Assert.Null(q.QuestionType2[0].fact);
		Assert.Equal("CoraBell", q.QuestionType3[0].celeb9);
		// An empty trailing column counts as no fact, just as a missing column does.
		Assert.Null(q.QuestionType4[0].fact);
		Assert.Equal("MayaSol", q.QuestionType5[0].celeb6);
		Assert.Equal("FilmSilverRoad", q.QuestionType6[0].celeb);
		Assert.Equal("LEOMARSH", q.QuestionType7[0].answer);
		Assert.Equal("Seven fact.", q.QuestionType7[0].fact);
		Assert.Equal("Two fact.", q.QuestionType2[1].fact);

		Assert.Equal(550, q.issueQuestionList.Length);
		// The 550 issue slots cycle through the eight questions: slot 9 holds 1, and slot 549
		// holds 549 % 8 = 5.
		for (int i = 0; i < 550; i++) Assert.Equal(i % 8, q.issueQuestionList[i]);

		// The first issue plays slots 0..9: its first question is the pool's first, a kind-1 screen.
		GameHost.Run("touch");
		Assert.Equal(10, Main.comp.GameData.numQuestionsThisGame);
		// The first issue takes slots 0 to 9, which hold questions 0–7 and then 0 and 1.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => i % 8), Main.comp.GameData.questionList.Take(10));
		Assert.Equal("Which of these is Ava Stone?", GameHost.TextOf("TextWhite"));
	}
}
