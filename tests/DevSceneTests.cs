// The developer scenes through the host (control panel with its drawers and PNG bench, picture grid, colour
// presets, log test) and the toolbox (Download, DeviceID), with a local image server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Toolbox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

/// <summary>
/// Each test builds a fresh scene through GameHost and then reads what was drawn from
/// Engine.guiItems, so assertions see the GUI as it stood after the last Run or step.
/// </summary>
public class DevSceneTests
{
	/// <summary>
	/// Both Scene and the PNG below read from the Resources folder next to the test binaries.
	/// </summary>
	static readonly string bundled = Path.Combine(AppContext.BaseDirectory, "Resources");
	/// <summary>
	/// Read once; the same bytes are served by the local servers and compared with what the game
	/// downloads or saves.
	/// </summary>
	static readonly byte[] png = File.ReadAllBytes(Path.Combine(bundled, "Celebs", "AvaStone.png"));

	/// <summary>
	/// resourcesPath is set before GameHost.Start because starting the scene loads from it; each
	/// call gets a new save folder, so no test sees another's files. The returned start output is
	/// what Presets_LogsGridCellCompleteColour searches.
	/// </summary>
	static string Scene(string name, string imageUrl = null, int? seed = null)
	{
		Engine.resourcesPath = bundled;
		return GameHost.Start(new HostOptions { scene = name, save = TestKit.NewSave(), imageUrl = imageUrl, seed = seed });
	}

	/// <summary>
	/// Texts of GUI items of one kind, in draw order; a null enabled keeps items in either state,
	/// true or false keeps only that state.
	/// </summary>
	static string[] Gui(string kind, bool? enabled = null)
	{
		return Engine.guiItems.Where(i => i.kind == kind && (enabled == null || i.enabled == enabled)).Select(i => i.text).ToArray();
	}

	/// The PNG bench's tweak buttons that are enabled now.
	static string[] Tweaks()
	{
		// Drops the panel's toggle and the link buttons, whose texts begin with "Open ".
		return Gui("button", true).Where(t => t != "Control Panel" && !t.StartsWith("Open ")).ToArray();
	}

	// == Control panel =======================================================

	[Fact]
	public void ControlPanel_OpenShowsAppsSystemInfoTweaksAndWatches()
	{
		Scene("ControlPanel");
		// Closed, the panel draws only its toggle.
		Assert.Equal(new[] { "Control Panel" }, Gui("button"));
		GameHost.Run("tap Control Panel");

		Assert.Equal(new[] { "facebook app installed: False", "twitter app installed: False", "wbpc app installed: False" }, Gui("label").Take(3));
		Assert.Equal(10, Gui("button").Count(t => t.StartsWith("Open ")));
		string link = Gui("button").First(t => t.StartsWith("Open https://twitter.com/"));
		// Substring(5) strips "Open ", so the expected log line holds only the target after it.
		Assert.Contains("OpenURL " + link.Substring(5), GameHost.Run("tap " + link));
		string info = Gui("box").Single();
		Assert.Contains("processorCount=" + Environment.ProcessorCount + "\n", info);
		Assert.Contains("[SupportsRenderTextureFormat]", info);
		// Before any download only these two bench buttons are enabled; with the nine disabled
		// ones there are eleven.
		Assert.Equal(new[] { "Unload Unused Assets", "Download PNG From Web" }, Tweaks());
		Assert.Equal(9, Gui("button", false).Length);
		Assert.Contains("DownloadPNG.url = http://images.example/!dev/David-Beckham.png", Gui("label"));
		Assert.Contains("DownloadPNG.pngPath = " + Application.persistentDataPath + "/David-Beckham.png", Gui("label"));
		Assert.Contains("DownloadPNG.jpgExistsOnDisk = False", Gui("label"));

		// A second tap on the toggle closes the panel.
		GameHost.Run("tap Control Panel");
		Assert.Equal(new[] { "Control Panel" }, Gui("button"));
	}

	[Fact]
	public void DownloadPNG_TweaksFollowTexturesAndFiles()
	{
		using (var server = new TestKit.Server())
		{
			server.files["/!dev/David-Beckham.png"] = png;
			// WWW_REDIRECT sends requests for the image host to the local server; the finally
			// block clears it so later tests don't inherit it.
			Environment.SetEnvironmentVariable("WWW_REDIRECT", "images.example=" + server.url);
			try
			{
				Scene("ControlPanel");
				GameHost.Run("tap Control Panel");
				GameHost.Run("tap Download PNG From Web");
				// The download is asynchronous, so frames are stepped until the save button
				// appears, within the 1200 bound.
				Assert.True(GameHost.StepUntil(() => Tweaks().Contains("Save PNG To Disk"), 1200));
				Assert.Equal(new[] { "Save PNG To Disk", "Save JPG To Disk", "Destroy PNG From Web", "Unload Unused Assets" }, Tweaks());
				Assert.Single(Gui("texture"));

				// Saving writes both files to persistentDataPath and turns each save button into a
				// delete and a load button.
				GameHost.RunAll("tap Save PNG To Disk", "tap Save JPG To Disk");
				string pngPath = Path.Combine(Application.persistentDataPath, "David-Beckham.png");
				string jpgPath = Path.Combine(Application.persistentDataPath, "David-Beckham.jpg");
				Assert.True(new FileInfo(pngPath).Length > 0);
				Assert.True(File.Exists(jpgPath));
				Assert.Equal(new[] { "Delete PNG On Disk", "Load PNG From Disk", "Delete JPG On Disk", "Load JPG From Disk", "Destroy PNG From Web", "Unload Unused Assets" }, Tweaks());
				Assert.Contains("DownloadPNG.pngExistsOnDisk = True", Gui("label"));

				GameHost.RunAll("tap Load PNG From Disk", "tap Load JPG From Disk");
				// The web texture plus one per file loaded from disk.
				Assert.Equal(3, Gui("texture").Length);
				Assert.Equal(new[] { "Delete PNG On Disk", "Delete JPG On Disk", "Destroy PNG From Web", "Destroy PNG From Disk", "Destroy JPG From Disk", "Unload Unused Assets" }, Tweaks());

				// The download button comes back only once the web texture, the texture loaded
				// from the PNG file and that file are all gone.
				GameHost.RunAll("tap Destroy PNG From Web", "tap Destroy PNG From Disk", "tap Delete PNG On Disk");
				Assert.False(File.Exists(pngPath));
				Assert.Equal(new[] { "Delete JPG On Disk", "Destroy JPG From Disk", "Unload Unused Assets", "Download PNG From Web" }, Tweaks());

				GameHost.RunAll("tap Destroy JPG From Disk", "tap Delete JPG On Disk");
				Assert.False(File.Exists(jpgPath));
				Assert.Equal(new[] { "Unload Unused Assets", "Download PNG From Web" }, Tweaks());
				Assert.Empty(Gui("texture"));
			}
			finally { Environment.SetEnvironmentVariable("WWW_REDIRECT", null); }
		}
	}

	[Fact]
	public void DownloadPNG_FailedDownloadLeavesItEnabled()
	{
		// The server starts with no files, so the first request fails.
		using (var server = new TestKit.Server())
		{
			Environment.SetEnvironmentVariable("WWW_REDIRECT", "images.example=" + server.url);
			try
			{
				Scene("ControlPanel");
				GameHost.RunAll("tap Control Panel", "tap Download PNG From Web");
				// A failed download changes no button, so the wait is on the server's answer
				// count; the half second after lets late handling run.
				Assert.True(GameHost.StepUntil(() => server.answered == 1, 1200));
				GameHost.Wait(0.5f);
				Assert.Equal(new[] { "Unload Unused Assets", "Download PNG From Web" }, Tweaks());

				// Serving the file now lets a second tap succeed, so the failure left the download
				// usable.
				server.files["/!dev/David-Beckham.png"] = png;
				GameHost.Run("tap Download PNG From Web");
				Assert.True(GameHost.StepUntil(() => !Tweaks().Contains("Download PNG From Web"), 1200));
				Assert.Contains("Destroy PNG From Web", Tweaks());
			}
			finally { Environment.SetEnvironmentVariable("WWW_REDIRECT", null); }
		}
	}

	// == Picture grid ========================================================

	static CelebPanel Panel(string name)
	{
		// Single throws unless exactly one panel has that celebName.
		return GameHost.FindComponents<CelebPanel>().Single(p => p.celebName == name);
	}

	[Fact]
	public void CelebPanels_TapShowsBundledOrDownloadedPictureAndNextFreesIt()
	{
		using (var server = new TestKit.Server())
		{
			server.files["/celebs/Eminem.png"] = png;
			// The panels download from this base; only the second panel's file is served.
			Scene("CelebPanels", server.url + "/celebs");
			var names = new[] { "BradPitt", "Eminem", "JustinBieber", "HalleBerry", "JuliaRoberts", "MichaelJackson", "JohnnyDepp", "DrewBarrymore", "GeorgeClooney" };
			Assert.Equal(names, GameHost.FindComponents<CelebPanel>().Select(p => GameHost.TextOf(p.name)));

			var brad = Panel("BradPitt");
			// The first panel's picture is bundled: one tap shows it at once as a sprite, a second
			// frees it with UnloadUnusedAssets and removes the Image.
			GameHost.Run("tap BradPitt");
			Assert.True(brad.picture.activeSelf);
			Assert.Equal("BradPitt", brad.picture.GetComponent<Image>().sprite.name);
			Assert.Contains("UnloadUnusedAssets", GameHost.Run("tap BradPitt"));
			Assert.Null(brad.picture.GetComponent<Image>());

			var eminem = Panel("Eminem");
			// hold stops the server answering, so the loading indicator can be seen before the
			// picture arrives as a RawImage.
			server.hold = true;
			GameHost.Run("tap Eminem");
			Assert.True(eminem.loading.gameObject.activeSelf);
			Assert.False(eminem.picture.activeSelf);
			server.hold = false;
			Assert.True(GameHost.StepUntil(() => eminem.picture.GetComponent<RawImage>() != null, 1200));
			Assert.False(eminem.loading.gameObject.activeSelf);
			// The download is also stored under Celebs in persistentDataPath.
			Assert.Equal(png.Length, File.ReadAllBytes(Application.persistentDataPath + "/Celebs/Eminem.png").Length);
			Assert.Equal(8, eminem.picture.GetComponent<RawImage>().texture.width);
			GameHost.Run("tap Eminem");
			Assert.Null(eminem.picture.GetComponent<RawImage>());

			// The third panel has neither a bundled picture nor a served file: loading ends and
			// the picture stays hidden.
			var justin = Panel("JustinBieber");
			GameHost.Tap("JustinBieber");
			Assert.True(GameHost.StepUntil(() => !justin.loading.gameObject.activeSelf, 1200));
			Assert.False(justin.picture.activeSelf);
		}
	}

	[Fact]
	public void CelebPanels_OpenControlPanelStopsGridTaps()
	{
		Scene("CelebPanels");
		var brad = Panel("BradPitt");
		// While the control panel is open the grid takes no taps; once it is closed the same tap
		// works.
		Assert.Contains("not interactable", GameHost.RunAll("tap Control Panel", "tap BradPitt"));
		Assert.False(brad.picture.activeSelf);
		GameHost.RunAll("tap Control Panel", "tap BradPitt");
		Assert.True(brad.picture.activeSelf);
	}

	// == Presets and log test ================================================

	[Fact]
	public void Presets_LogsGridCellCompleteColour()
	{
		Assert.Contains("RGBA(0.200, 0.800, 0.200, 1.000)", Scene("Presets"));
	}

	[Fact]
	public void LogTest_LogsRandomMessagesOfEachKind()
	{
		// A fixed seed makes the random messages repeat between runs.
		Scene("LogTest", seed: 3);
		var got = new List<(float time, LogType type, int length)>();
		// Subscribed after start, so only messages during the wait count, each with the game time
		// it came at.
		Application.logMessageReceived += (c, s, t) => got.Add((Time.time, t, c.Length));
		GameHost.Wait(30);
		Assert.InRange(got.Count, 30, 120);
		Assert.Equal(new[] { LogType.Error, LogType.Warning, LogType.Log }, got.Select(g => g.type).Distinct().OrderBy(t => t));
		Assert.True(got.Select(g => g.length).Distinct().Count() > 20);
		// Gaps between neighbouring messages must span under 0.2 s to over 0.8 s but never exceed
		// 1.05 s.
		var gaps = got.Zip(got.Skip(1), (a, b) => b.time - a.time).ToList();
		Assert.True(gaps.Min() < 0.2f && gaps.Max() > 0.8f && gaps.Max() <= 1.05f);
	}

	// == Toolbox =============================================================

	[Theory]
	[InlineData("/ok.png", 30f, true)]
	[InlineData("/missing.png", 30f, false)]
	[InlineData("/slow", 0.5f, false)]
	public void Download_ReportsSuccessFailureAndTimeOut(string path, float timeOut, bool success)
	{
		// A served file succeeds with its bytes; a missing path fails with a 404 error; /slow
		// outlasts the 0.5 s time-out and fails with no WWW handed back.
		using (var server = new TestKit.Server())
		{
			server.files["/ok.png"] = png;
			Scene("Presets");
			bool? result = null;
			WWW www = null;
			object context = null;
			Download.BeginDownload(server.url + path, timeOut, "ctx", (ok, w, c) => { result = ok; www = w; context = c; });
			// isDownloading is already set when BeginDownload returns, before any frame runs.
			Assert.True(Download.isDownloading);
			Assert.True(GameHost.StepUntil(() => result.HasValue, 2400));
			Assert.Equal(success, result);
			Assert.Equal("ctx", context);
			if (path == "/slow") Assert.Null(www);
			else if (success) Assert.Equal(png, www.bytes);
			else Assert.StartsWith("404", www.error);
			Assert.False(Download.isDownloading);
		}
	}

	[Fact]
	public void Download_OneAtATime()
	{
		using (var server = new TestKit.Server())
		{
			server.files["/ok.png"] = png;
			Scene("Presets");
			var calls = new List<string>();
			// The second call comes while the first is busy and is dropped: after one second only
			// the first has answered.
			Download.BeginDownload(server.url + "/slow", 0.5f, "first", (ok, w, c) => calls.Add(c + " " + ok));
			Download.BeginDownload(server.url + "/ok.png", 30f, "second", (ok, w, c) => calls.Add(c + " " + ok));
			GameHost.Wait(1);
			Assert.Equal(new[] { "first False" }, calls);
			Download.BeginDownload(server.url + "/ok.png", 30f, "third", (ok, w, c) => calls.Add(c + " " + ok));
			Assert.True(GameHost.StepUntil(() => calls.Count == 2, 2400));
			Assert.Equal("third True", calls[1]);
			// The server records requests on its own thread, hence the lock; the dropped call
			// never reached it.
			lock (server.asked) Assert.Equal(new[] { "/slow", "/ok.png" }, server.asked);
		}
	}

	[Fact]
	public void DeviceID_HashesThisMachinesAdaptersAndHasNoDeviceID()
	{
		Assert.Null(DeviceID.GetID());
		var expected = new List<string>();
		// Each adapter with a non-empty hardware address is hashed: bytes as uppercase hex joined
		// by colons, SHA-1 of the UTF-8 text, as uppercase hex.
		foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
		{
			byte[] b = nic.GetPhysicalAddress().GetAddressBytes();
			if (b.Length == 0) continue;
			string mac = string.Join(":", b.Select(x => x.ToString("X2")));
			expected.Add(Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(mac))));
		}
		// The first hash, or an empty string when there is none; GetNextMacAddress, called once,
		// gives the second or an empty string.
		Assert.Equal(expected.FirstOrDefault() ?? "", DeviceID.GetActiveMACAddresses());
		Assert.Equal(expected, DeviceID.MacAddresses.Cast<string>());
		Assert.Equal(expected.Count > 1 ? expected[1] : "", DeviceID.GetNextMacAddress());
	}
}
