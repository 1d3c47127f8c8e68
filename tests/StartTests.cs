// The start: Boot (background for the screen's shape, the data download and its fallback), Main, the Play
// button and the issue-select screen; progress and the A/B group kept across starts; the back key at Boot
// and at issue select.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
	static readonly string bundled = Path.Combine(AppContext.BaseDirectory, "Resources");

	/// A bundled data file with one key's value replaced (text and config files are KEY<TAB>VALUE lines).
	static string Bundled(string file, string key = null, string value = null)
	{
		var lines = File.ReadAllLines(Path.Combine(bundled, file));
		if (key != null)
			lines = lines.Select(l => l.StartsWith(key + "\t") ? key + "\t" + value : l).ToArray();
		return string.Join("\n", lines);
	}

	/// m:ss as seconds.
	static int Seconds(string mss)
	{
		var p = mss.Split(':');
		return int.Parse(p[0]) * 60 + int.Parse(p[1]);
	}

	// == The jobs ============================================================

	[Fact]
	public void StartShowsIssueSelectWithConfigCountsTimersCoversAndMusic()
	{
		var data = TestKit.Data(("StartNumCoins", 20), ("StartNumStars", 7), ("TimeToNextCoin", 120), ("TimeToNextStar", 300));
		string boot = TestKit.Start(data: data, play: false);
		Assert.True(GameHost.IsActive("PlayButton"));
		Assert.NotNull(Main.comp);

		GameHost.Run("tap PlayButton");
		Assert.Null(Boot.instance);
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		string screen = GameHost.Screen();
		Assert.DoesNotContain("PlayButton", screen);

		// Issue 1 in the middle, open (status 1) and not finished: its cover shows through the part-locked wrapper.
		Assert.Equal(0, SelectIssue2.comp.getIssueSelected());
		Assert.Equal(1, PlayerProgress.GetIssueStatus(0));
		Assert.Equal(-1, PlayerProgress.GetIssueStatus(1));
		Assert.Equal("PartLocked", SelectIssue2.comp.issueWrapperImage[4].sprite.name);
		Assert.Equal("Issue1", SelectIssue2.comp.issueGlossImage[4].sprite.name);
		Assert.Contains("bottomTextMiddleCircle: text \"PLAY!\"", screen);
		Assert.Contains("IssueSelectTouch: touch area [touchable]", screen);

		Assert.Equal("20", GameHost.TextOf("MenuCoinButton"));
		Assert.Equal("7", GameHost.TextOf("MenuStarButton"));
		Assert.InRange(Seconds(GameHost.TextOf("plus1CoinTimeObject")), 110, 120);
		Assert.InRange(Seconds(GameHost.TextOf("plus1StarTimeObject")), 290, 300);
		Assert.Contains("Music: audio SelectIssueTune playing", screen);
	}

	[Theory]
	[InlineData(1080, 1920, "_9_16")]
	[InlineData(1536, 2048, "_3_4")]
	[InlineData(1280, 1920, "_2_3")]
	public void BootPicksTheBackgroundForTheScreenShape(int width, int height, string shown)
	{
		TestKit.Start(play: false, options: new HostOptions { width = width, height = height });
		foreach (var bg in new[] { "_9_16", "_3_4", "_2_3" })
			Assert.Equal(bg == shown, GameHost.IsActive(bg));
		Assert.Contains(shown + ": image " + shown, GameHost.Screen());
	}

	/// "all": every file from the server; "text": only the text files (the rest 404); "fail": 500 for
	/// everything; "down": no server on the port. What the server did not give comes from the bundled data.
	[Theory]
	[InlineData("all", "PLAY FROM SERVER", "77")]
	[InlineData("text", "PLAY FROM SERVER", "100")]
	[InlineData("fail", "PLAY!", "100")]
	[InlineData("down", "PLAY!", "100")]
	public void DataComesFromTheServerAndFallsBackToTheBundledData(string server, string play, string coins)
	{
		Func<string, string> answer = name =>
		{
			if (server == "fail") return null;
			if (name.StartsWith("CN_Text")) return Bundled(name, "playMess", "PLAY FROM SERVER");
			if (server == "text") return null;
			if (name.StartsWith("CN_Config")) return Bundled(name, "StartNumCoins", "77");
			return Bundled(name);
		};
		string output;
		using (var srv = new TestKit.Server { missing = server == "text" ? 404 : 500 })
		{
			foreach (var name in new[] { "CN_Text", "CN_Text_B", "CN_Config", "CN_Config_B", "CN_Exchange", "CN_Exchange_B", "CN_Questions" })
			{
				string body = answer(name + ".txt");
				if (body != null) srv.files["/" + name + ".txt"] = Encoding.UTF8.GetBytes(body);
			}
			string url = server == "down" ? "http://127.0.0.1:" + TestKit.FreePort() + "/" : srv.url + "/";
			output = TestKit.Start(options: new HostOptions { dataUrl = url });
			Assert.Equal(server == "down" ? 0 : 7, srv.asked.Count);
		}
		Assert.True(Main.comp.IssueSelect2.activeSelf);
		Assert.Equal(play, GameHost.TextOf("bottomTextMiddleCircle"));
		Assert.Equal(coins, GameHost.TextOf("MenuCoinButton"));
		Assert.Equal(server == "all" ? 0 : server == "text" ? 5 : 7, output.Split('\n').Count(l => l.StartsWith("DataDownload: CN_")));
	}

	[Fact]
	public void ProgressIsThereOnTheNextStart()
	{
		string save = TestKit.NewSave();
		TestKit.Start(save);
		GameHost.Run("touch");
		// Answer the first question as a player would: the picture of the one named.
		string question = GameHost.TextOf("TextWhite");
		string answer = question.Replace("Which of these is ", "").TrimEnd('?').Replace(" ", "");
		string button = new[] { "Button1", "Button2", "Button3", "Button4" }
			.First(b => GameHost.Find(b).GetComponent<UnityEngine.UI.Image>().sprite.name == answer);
		GameHost.RunAll("tap " + button, "wait 2");
		int coins = PlayerProgress.GetNumCoins(), stars = PlayerProgress.GetNumStars(), status = PlayerProgress.GetIssueStatus(0);
		Assert.Equal(100 + 5, coins);
		Assert.Equal(10 + 1, stars);
		Assert.Equal(2, status);

		// Next start on the same save with other start values in the data: the saved ones win.
		GameHost.Shutdown();
		TestKit.Start(save, TestKit.Data(("StartNumCoins", 999), ("StartNumStars", 999)));
		Assert.Equal(coins.ToString(), GameHost.TextOf("MenuCoinButton"));
		Assert.Equal(stars.ToString(), GameHost.TextOf("MenuStarButton"));
		Assert.Equal(status, PlayerProgress.GetIssueStatus(0));
		GameHost.Run("touch");
		Assert.NotEqual(question, GameHost.TextOf("TextWhite"));
	}

	// == The A/B group =======================================================

	/// Waits for the clock to turn to a second of this parity (the game picks its group from it).
	static void WaitForSecondParity(int parity)
	{
		while (true)
		{
			int s = DateTime.Now.Second;
			while (DateTime.Now.Second == s) Thread.Sleep(2);
			if ((DateTime.Now.Second & 1) == parity) return;
		}
	}

	/// Group A reads CN_Text, CN_Config, CN_Exchange; group B their _B files (the bundled ones, which differ).
	/// The group picked on the first start is kept on the next, whatever the clock says then.
	[Theory]
	[InlineData(0, "PLAY!", "100", "10", 10)]
	[InlineData(1, "PLAY NOW!", "150", "15", 20)]
	public void GroupIsKeptAndReadsItsOwnDataFiles(int group, string play, string coins, string stars, int starPack2Extra)
	{
		string save = null;
		for (int attempt = 0; attempt < 3 && (save == null || PlayerProgress.GetAorB() != group); attempt++)
		{
			WaitForSecondParity(group);
			save = TestKit.NewSave();
			TestKit.Start(save, bundled);
		}
		for (int start = 0; ; start++)
		{
			Assert.Equal(group, PlayerProgress.GetAorB());
			Assert.Equal(play, GameHost.TextOf("bottomTextMiddleCircle"));
			Assert.Equal(coins, GameHost.TextOf("MenuCoinButton"));
			Assert.Equal(stars, GameHost.TextOf("MenuStarButton"));
			Assert.Equal(starPack2Extra, Exchange.comp.GetExtraFreeForStarsPackNumber(1));
			if (start == 1) break;
			GameHost.Shutdown();
			WaitForSecondParity(1 - group);
			TestKit.Start(save, bundled);
		}
	}

	// == The back key ========================================================

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BackQuitsAtBootAndAtIssueSelect(bool atIssueSelect)
	{
		TestKit.Start(play: atIssueSelect);
		Assert.Equal(!atIssueSelect, Boot.instance != null);
		Assert.False(Engine.quitRequested);
		string output = GameHost.Run("back");
		Assert.True(Engine.quitRequested);
		Assert.Contains("QUIT BUTTON SHOWN", output);
	}
}
