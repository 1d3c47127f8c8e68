// Test helpers: a new save folder, bundled data with chosen CN_Config values, and a game started through the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

public static class TestKit
{
	static readonly string bundled = Path.Combine(AppContext.BaseDirectory, "Resources");

	/// A new, empty save folder (persistentDataPath).
	public static string NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "quiz-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// A copy of the bundled data in which both groups read the same files (group A's), with these CN_Config
	/// values set, so a test does not depend on the A/B group the game picks.
	public static string Data(params (string key, object value)[] config)
	{
		string dir = NewSave();
		CopyDir(bundled, dir);
		var lines = File.ReadAllLines(Path.Combine(dir, "CN_Config.txt")).ToList();
		foreach (var (key, value) in config)
		{
			int i = lines.FindIndex(l => l.StartsWith(key + "\t"));
			string line = key + "\t" + value;
			if (i >= 0) lines[i] = line; else lines.Add(line);
		}
		File.WriteAllLines(Path.Combine(dir, "CN_Config.txt"), lines);
		foreach (var name in new[] { "CN_Config", "CN_Text", "CN_Exchange" })
			File.Copy(Path.Combine(dir, name + ".txt"), Path.Combine(dir, name + "_B.txt"), true);
		return dir;
	}

	/// Starts the game (Boot, then Main) on that save folder and data, and taps Play unless told not to.
	public static string Start(string save = null, string data = null, bool play = true, HostOptions options = null)
	{
		// The game fetches issue covers from a host its code names: keep the tests on this machine.
		if (Environment.GetEnvironmentVariable("WWW_REDIRECT") == null)
			Environment.SetEnvironmentVariable("WWW_REDIRECT", "content.example=http://127.0.0.1:9,images.example=http://127.0.0.1:9");
		options = options ?? new HostOptions();
		options.save = save ?? NewSave();
		Engine.resourcesPath = data ?? Data();
		string output = GameHost.Start(options);
		if (play) output += GameHost.Run("tap PlayButton");
		return output;
	}

	/// Ends the run as closing the app does, and starts again on the same save folder and data.
	public static string Restart(bool play = true)
	{
		GameHost.Shutdown();
		return Start(GameHost.options.save, Engine.resourcesPath, play, new HostOptions { width = GameHost.options.width, height = GameHost.options.height });
	}

	/// An HTTP server on 127.0.0.1 serving the given paths (while hold is set, replies wait); "/slow" is never
	/// answered; anything else gets the status in missing (404).
	public sealed class Server : IDisposable
	{
		readonly HttpListener http = new HttpListener();
		public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public readonly List<string> asked = new List<string>();
		public volatile int answered;
		public volatile bool hold;
		public readonly string url;
		public int missing = 404;

		public Server()
		{
			url = "http://127.0.0.1:" + FreePort();
			http.Prefixes.Add(url + "/");
			http.Start();
			Task.Run(async () =>
			{
				while (true)
				{
					HttpListenerContext c;
					try { c = await http.GetContextAsync(); } catch { return; }
					string path = c.Request.Url.AbsolutePath;
					lock (asked) asked.Add(path);
					if (path == "/slow") continue;
					_ = Task.Run(async () =>
					{
						while (hold) await Task.Delay(5);
						byte[] b;
						lock (files) files.TryGetValue(path, out b);
						c.Response.StatusCode = b != null ? 200 : missing;
						if (b != null) c.Response.OutputStream.Write(b, 0, b.Length);
						c.Response.Close();
						answered++;
					});
				}
			});
		}

		public void Dispose() { http.Close(); }
	}

	public static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static void CopyDir(string from, string to)
	{
		foreach (var d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
			Directory.CreateDirectory(d.Replace(from, to));
		foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			File.Copy(f, f.Replace(from, to), true);
	}
}
