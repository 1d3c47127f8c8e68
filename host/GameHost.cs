// The host: plays Unity's part for the game. It registers the scenes, loads Boot (or a developer scene),
// runs the fixed 60-frames-a-second loop, and takes the player's input as commands: it presses the scene's
// own buttons and touch areas, and prints what is visible. Tests drive the game through this class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class HostOptions
{
	public int width = 1080;
	public int height = 1920;
	/// persistentDataPath (saves, PlayerPrefs); null keeps the engine's default.
	public string save;
	public int? seed;
	/// DataDownload's live and test base URL; null or empty: the bundled data.
	public string dataUrl;
	/// A developer scene (ControlPanel, CelebPanels, Presets, LogTest, Toolbox) instead of Boot.
	public string scene;
	/// Base URL of TextureLibrary in the CelebPanels scene (and of the Toolbox scene's download); null keeps its own.
	public string imageUrl;
	/// What the offers completed on the offer wall are worth (credited by the Tapjoy stand-in when it closes).
	public int offerWallCoins;
	/// The player declines the Google Play sign-in at start.
	public bool declineSignIn;
	/// Also write all output to the console as it comes (the console program); Run returns it either way.
	public bool echo;
}

public static class GameHost
{
	public static HostOptions options = new HostOptions();

	/// Frames stepped after an input at least, and at most while animations still run.
	public static int settleMinFrames = 20;
	public static int settleMaxFrames = 180;

	// == Start and stop ======================================================

	/// Resets the engine and the game's statics, registers the scenes, loads Boot (or options.scene) and runs
	/// until it has started: for Boot, until Main has started and the Play button shows. Returns the output.
	public static string Start(HostOptions o = null)
	{
		options = o ?? new HostOptions();
		return Capture(() =>
		{
			ResetStatics();
			Engine.Reset();
			Stubs.StubScheduler.Reset();
			Prime31.Tapjoy.stubOfferWallCoins = options.offerWallCoins;
			Prime31.PlayGameServices.stubDeclineNextSignIn = options.declineSignIn;
			SceneKit.Reset();
			PlayOnEnable.Clear();
			busyChecks.Clear();
			Engine.SetScreenSize(options.width, options.height);
			if (!string.IsNullOrEmpty(options.save))
			{
				Directory.CreateDirectory(options.save);
				Engine.persistentDataPath = Path.GetFullPath(options.save);
			}
			if (options.seed.HasValue) UnityEngine.Random.InitState(options.seed.Value);

			Engine.RegisterScene("Boot", BootScene.Build);
			Engine.RegisterScene("Main", MainScene.Build);
			foreach (var s in DevScenes.scenes) Engine.RegisterScene(s.Key, s.Value);

			string scene = string.IsNullOrEmpty(options.scene) ? "Boot" : options.scene;
			if (scene != "Boot" && !DevScenes.scenes.ContainsKey(scene))
				throw new ArgumentException("unknown scene " + scene + " (Boot, " + string.Join(", ", DevScenes.scenes.Keys) + ")");
			Engine.LoadScene(scene);
			if (scene == "Boot")
				StepUntil(() => Engine.quitRequested || (Main.comp != null && Boot.instance != null && Boot.instance.PlayButton.activeSelf), 60 * 60 * 5);
			Settle();
		});
	}

	/// Ends the run as the player closing the app does: OnApplicationQuit, PlayerPrefs saved.
	public static string Shutdown()
	{
		return Capture(() => Engine.Shutdown());
	}

	static List<KeyValuePair<FieldInfo, object>> initialStatics;

	/// Puts back what a new process would have: the game's static events and delegates, its singletons (and
	/// Data's cache), and the stand-ins' listeners, as they were before the first run.
	static void ResetStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			var game = typeof(Main).Assembly;
			foreach (var asm in new[] { game, typeof(Stubs.StubScheduler).Assembly })
			{
				foreach (var t in asm.GetTypes())
				{
					if (t.IsGenericTypeDefinition) continue;
					if (asm != game && (t.Namespace ?? "").StartsWith("UnityEngine")) continue;
					foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsLiteral || f.IsInitOnly) continue;
						bool keep = typeof(Delegate).IsAssignableFrom(f.FieldType)
							|| (asm == game && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
							|| (t == typeof(Data) && f.FieldType == typeof(Data));
						if (keep) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
		}
		foreach (var p in initialStatics) p.Key.SetValue(null, p.Value);
	}

	// == Frames ==============================================================

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Step();
	}

	/// Plays the given game time (60 frames a second). The first 300 frames also give 1 ms of real time each,
	/// so a reply from a local server (a download the game started) can arrive meanwhile.
	public static string Wait(float seconds)
	{
		return Capture(() => WaitFor(seconds));
	}

	static void WaitFor(float seconds)
	{
		int frames = (int)Math.Round(seconds * 60f);
		for (int i = 0; i < frames && !Engine.quitRequested; i++)
		{
			Engine.Step();
			if (i < 300) System.Threading.Thread.Sleep(1);
		}
	}

	/// Steps until cond holds (or the quit), at most maxFrames; after the first second of frames it gives real
	/// time too (1 ms a frame), so a download from a local server can arrive.
	public static bool StepUntil(Func<bool> cond, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (cond() || Engine.quitRequested) return cond();
			Engine.Step();
			if (i > 60) System.Threading.Thread.Sleep(1);
		}
		return cond();
	}

	/// More signs that the scene is still moving after an input (the scenes add theirs), beside its animations.
	public static readonly List<Func<bool>> busyChecks = new List<Func<bool>>();

	static bool Busy()
	{
		if (SceneKit.Busy()) return true;
		foreach (var b in busyChecks) if (b()) return true;
		return false;
	}

	/// Lets an input take effect: some frames, then on while the scene's animations run.
	public static void Settle()
	{
		Step(settleMinFrames);
		int quiet = 0;
		for (int i = settleMinFrames; i < settleMaxFrames && quiet < 2 && !Engine.quitRequested; i++)
		{
			quiet = Busy() ? 0 : quiet + 1;
			Engine.Step();
		}
	}

	// == Output ==============================================================

	class Tee : TextWriter
	{
		readonly TextWriter a, b;
		public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override Encoding Encoding { get { return Encoding.UTF8; } }
		public override void Write(char value) { a.Write(value); if (b != null) b.Write(value); }
		public override void Write(string value) { a.Write(value); if (b != null) b.Write(value); }
		public override void WriteLine(string value) { a.WriteLine(value); if (b != null) b.WriteLine(value); }
		public override void Flush() { a.Flush(); if (b != null) b.Flush(); }
	}

	static int captureDepth;

	/// Runs act with the console captured; returns what was printed (also echoed when options.echo).
	public static string Capture(Action act)
	{
		if (captureDepth > 0) { act(); return ""; }
		var sw = new StringWriter();
		var old = Console.Out;
		Console.SetOut(new Tee(sw, options.echo ? old : null));
		captureDepth++;
		try { act(); }
		finally { captureDepth--; Console.SetOut(old); }
		return sw.ToString();
	}

	static void Print(string line)
	{
		Console.Out.WriteLine(line);
	}

	// == Commands ============================================================

	/// Runs one command line and returns what it printed.
	public static string Run(string command)
	{
		return Capture(() => Exec(command));
	}

	/// Runs several command lines (or one text of lines) in order; returns all they printed.
	public static string RunAll(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (var c in commands)
				foreach (var line in (c ?? "").Split('\n'))
				{
					if (Engine.quitRequested) return;
					Exec(line);
				}
		});
	}

	static void Exec(string line)
	{
		line = (line ?? "").Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string cmd = parts[0].ToLowerInvariant();
		string rest = line.Substring(parts[0].Length).Trim();
		switch (cmd)
		{
			case "tap":
				{
					string name = rest;
					int index = -1, n;
					if (parts.Length > 2 && int.TryParse(parts[parts.Length - 1], out n))
					{
						index = n;
						name = string.Join(" ", parts, 1, parts.Length - 2);
					}
					if (Tap(name, index)) Settle();
					break;
				}
			case "touch":
				if (TouchArea()) Settle();
				break;
			case "swipe":
				if (rest == "up" || rest == "down") { if (Swipe(rest == "up")) Settle(); }
				else Print("[swipe] up or down?");
				break;
			case "slide":
				{
					float v;
					if (parts.Length >= 3 && float.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
					{
						if (Slide(string.Join(" ", parts, 1, parts.Length - 2), v)) Settle();
					}
					else Print("[slide] usage: slide NAME VALUE");
					break;
				}
			case "back":
				Print("[back]");
				Engine.SetKeyDown(KeyCode.Escape);
				Settle();
				break;
			case "wait":
				{
					float s;
					if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) WaitFor(s);
					else Print("[wait] usage: wait SECONDS");
					break;
				}
			case "screen":
				Console.Out.Write(Screen());
				break;
			case "quit":
				break;
			default:
				Print("[?] unknown command: " + line);
				break;
		}
	}

	// == Finding objects =====================================================

	static Dictionary<GameObject, int> Order()
	{
		var d = new Dictionary<GameObject, int>();
		int i = 0;
		foreach (var go in Engine.allObjects) d[go] = i++;
		return d;
	}

	/// The live objects named name whose parent is shown (so the elements of a shown panel, active or not),
	/// in creation order: what INDEX counts.
	public static List<GameObject> Candidates(string name)
	{
		var list = new List<GameObject>();
		foreach (var go in Engine.allObjects)
		{
			if (go.name != name) continue;
			var p = go.transform.parent;
			if (p == null || p.gameObject.activeInHierarchy) list.Add(go);
		}
		return list;
	}

	/// The object a player means by name (and index): the index-th candidate, or the first active one.
	public static GameObject Find(string name, int index = -1)
	{
		var c = Candidates(name);
		if (index >= 0) return index < c.Count ? c[index] : null;
		foreach (var go in c) if (go.activeInHierarchy) return go;
		if (c.Count > 0) return c[0];
		foreach (var go in Engine.allObjects) if (go.name == name) return go;
		return null;
	}

	public static List<T> FindComponents<T>(bool activeOnly = true) where T : Component
	{
		var l = new List<T>();
		foreach (var go in Engine.allObjects)
		{
			if (activeOnly && !go.activeInHierarchy) continue;
			var c = go.GetComponent<T>();
			if (c != null) l.Add(c);
		}
		return l;
	}

	/// The text of the active object with that name (its Text, or the first Text under it); null when none.
	public static string TextOf(string name, int index = -1)
	{
		var go = Find(name, index);
		if (go == null || !go.activeInHierarchy) return null;
		var t = go.GetComponent<Text>() ?? go.GetComponentInChildren<Text>();
		return t != null ? t.text : null;
	}

	public static bool IsActive(string name, int index = -1)
	{
		var go = Find(name, index);
		return go != null && go.activeInHierarchy;
	}

	// == Layers: what covers what ============================================

	static bool IsUnder(GameObject go, GameObject root)
	{
		for (var t = go.transform; t != null; t = t.parent) if (t.gameObject == root) return true;
		return false;
	}

	static int SortOrder(GameObject go)
	{
		for (var t = go.transform; t != null; t = t.parent)
		{
			var l = t.GetComponent<HostLayer>();
			if (l != null) return l.sortOrder;
		}
		return 0;
	}

	static bool Above(GameObject a, GameObject b, Dictionary<GameObject, int> order)
	{
		int sa = SortOrder(a), sb = SortOrder(b);
		if (sa != sb) return sa > sb;
		int ia, ib;
		order.TryGetValue(a, out ia);
		order.TryGetValue(b, out ib);
		return ia > ib;
	}

	/// The active object (a blocking layer or a touch area) that keeps touches from go, or null.
	static GameObject CoveredBy(GameObject go, Dictionary<GameObject, int> order, bool seeing)
	{
		foreach (var b in Engine.allObjects)
		{
			if (b == go || !b.activeInHierarchy) continue;
			var l = b.GetComponent<HostLayer>();
			bool covers = seeing ? (l != null && l.hides) : ((l != null && l.blocks) || b.GetComponent<TouchBox>() != null);
			if (!covers || IsUnder(go, b)) continue;
			if (Above(b, go, order)) return b;
		}
		return null;
	}

	static bool GroupsAllow(GameObject go)
	{
		for (var t = go.transform; t != null; t = t.parent)
		{
			var g = t.GetComponent<CanvasGroup>();
			if (g != null && (!g.interactable || !g.blocksRaycasts)) return false;
		}
		return true;
	}

	/// Why the button on go cannot be pressed now, or null when it can.
	static string WhyNot(GameObject go, Selectable s, Dictionary<GameObject, int> order)
	{
		if (!go.activeInHierarchy) return "not active";
		if (s != null && (!s.enabled || !s.interactable)) return "not interactable";
		if (!GroupsAllow(go)) return "not interactable";
		var by = CoveredBy(go, order, false);
		if (by != null) return "covered by " + by.name;
		return null;
	}

	// == Input ===============================================================

	/// An exception in a handler is logged, as Unity logs it, and the game goes on.
	static void Safely(Action act)
	{
		try { act(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	static string Label(string name, int index)
	{
		return index >= 0 ? name + " " + index : name;
	}

	/// Presses the button of the named object (or the IMGUI button with that label). False when nothing was pressed.
	public static bool Tap(string name, int index = -1)
	{
		var go = Find(name, index);
		if (go == null)
		{
			if (index < 0)
			{
				foreach (var item in Engine.guiItems)
				{
					if ((item.kind == "button" || item.kind == "toggle") && item.text == name)
					{
						if (!item.enabled) { Print("[tap] " + name + ": not enabled"); return false; }
						Print("[tap] " + name);
						Engine.ClickGUI(name);
						return true;
					}
				}
			}
			Print("[tap] " + Label(name, index) + ": not found");
			return false;
		}
		var order = Order();
		var button = go.GetComponent<Button>();
		var touch = go.GetComponent<TouchBox>();
		if (button == null && touch == null)
		{
			Print("[tap] " + Label(name, index) + ": nothing to press there");
			return false;
		}
		string why = WhyNot(go, button, order);
		if (why != null) { Print("[tap] " + Label(name, index) + ": " + why + ", nothing happens"); return false; }
		Print("[tap] " + Label(name, index));
		if (button != null) Safely(() => button.onClick.Invoke());
		else Safely(() => TouchOn(touch, Vector2.zero, Vector2.zero, 0));
		return true;
	}

	/// The touch area a touch on the screen lands on: the uppermost active, uncovered one.
	public static TouchBox ActiveTouchArea()
	{
		var order = Order();
		TouchBox best = null;
		foreach (var tb in FindComponents<TouchBox>())
		{
			if (!GroupsAllow(tb.gameObject) || CoveredBy(tb.gameObject, order, false) != null) continue;
			if (best == null || Above(tb.gameObject, best.gameObject, order)) best = tb;
		}
		return best;
	}

	static void TouchOn(TouchBox tb, Vector2 from, Vector2 to, int moves)
	{
		tb.TouchBegan(from);
		for (int i = 1; i <= moves; i++)
		{
			Engine.Step();
			tb.TouchMoved(Vector2.Lerp(from, to, (float)i / moves));
		}
		Engine.Step();
		tb.TouchEnded(to);
	}

	public static bool TouchArea()
	{
		var tb = ActiveTouchArea();
		if (tb == null) { Print("[touch] no touch area to touch"); return false; }
		Print("[touch] " + tb.name);
		Safely(() => TouchOn(tb, Vector2.zero, Vector2.zero, 0));
		return true;
	}

	/// A finger moving 70 units up (or down) over the touch area in two steps, then lifted.
	public static bool Swipe(bool up)
	{
		var tb = ActiveTouchArea();
		if (tb == null) { Print("[swipe] no touch area to swipe"); return false; }
		Print("[swipe] " + (up ? "up" : "down") + " on " + tb.name);
		Safely(() => TouchOn(tb, Vector2.zero, new Vector2(0f, up ? 70f : -70f), 2));
		return true;
	}

	public static bool Slide(string name, float value)
	{
		var go = Find(name);
		var s = go != null ? go.GetComponent<Slider>() : null;
		if (s == null) { Print("[slide] " + name + ": no slider there"); return false; }
		string why = WhyNot(go, s, Order());
		if (why != null) { Print("[slide] " + name + ": " + why + ", nothing happens"); return false; }
		Print("[slide] " + name + " " + value.ToString(CultureInfo.InvariantCulture));
		Safely(() => s.value = value);
		return true;
	}

	// == Screen ==============================================================

	static string Quote(string s)
	{
		return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
	}

	static string SpriteName(Image i)
	{
		return i != null && i.sprite != null ? i.sprite.name : null;
	}

	static string ColorNote(Graphic g)
	{
		var c = g.color;
		if (c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f) return "";
		return string.Format(CultureInfo.InvariantCulture, " color=({0:0.###},{1:0.###},{2:0.###},{3:0.###})", c.r, c.g, c.b, c.a);
	}

	/// What the player sees: each visible object's text, button (label or picture, and whether it can be
	/// pressed), picture, slider value; then the IMGUI labels and buttons of the last frame.
	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine("[screen]");
		var order = Order();
		var labels = new HashSet<Text>();
		var counts = new Dictionary<string, List<GameObject>>();
		var touchable = ActiveTouchArea();
		foreach (var go in Engine.allObjects)
		{
			if (!go.activeInHierarchy) continue;
			if (CoveredBy(go, order, true) != null) continue;
			string name = go.name;
			List<GameObject> cands;
			if (!counts.TryGetValue(name, out cands)) counts[name] = cands = Candidates(name);
			if (cands.Count > 1) name += " " + cands.IndexOf(go);

			var button = go.GetComponent<Button>();
			var text = go.GetComponent<Text>();
			var image = go.GetComponent<Image>();
			var raw = go.GetComponent<RawImage>();
			var slider = go.GetComponent<Slider>();
			if (button != null)
			{
				var lt = go.GetComponentInChildren<Text>();
				string label = null;
				if (lt != null && !string.IsNullOrEmpty(lt.text)) { label = Quote(lt.text); labels.Add(lt); }
				else label = SpriteName(image) ?? (raw != null && raw.texture != null ? raw.texture.name : null);
				string why = WhyNot(go, button, order);
				sb.AppendLine("  " + name + ": button " + (label ?? "(blank)") + (why == null ? " [pressable]" : " [" + why + "]"));
				continue;
			}
			if (slider != null)
			{
				sb.AppendLine("  " + name + ": slider " + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
				continue;
			}
			if (text != null && !labels.Contains(text) && !string.IsNullOrEmpty(text.text))
				sb.AppendLine("  " + name + ": text " + Quote(text.text));
			if (image != null && image.sprite != null)
				sb.AppendLine("  " + name + ": image " + image.sprite.name + ColorNote(image));
			if (raw != null)
				sb.AppendLine("  " + name + ": rawimage " + (raw.texture == null ? "(none)" : !string.IsNullOrEmpty(raw.texture.name) ? raw.texture.name : "texture " + raw.texture.width + "x" + raw.texture.height));
			var audio = go.GetComponent<AudioSource>();
			if (audio != null && audio.clip != null && audio.isPlaying)
				sb.AppendLine("  " + name + ": audio " + audio.clip.name + " playing, volume " + audio.volume.ToString("0.###", CultureInfo.InvariantCulture));
			var tb = go.GetComponent<TouchBox>();
			if (tb != null)
				sb.AppendLine("  " + name + ": touch area" + (tb == touchable ? " [touchable]" : " [covered]"));
		}
		foreach (var item in Engine.guiItems)
		{
			if (item.kind == "button" || item.kind == "toggle")
				sb.AppendLine("  gui " + item.kind + " " + Quote(item.text) + (item.enabled ? " [pressable]" : " [not enabled]"));
			else
				sb.AppendLine("  gui " + item.kind + " " + Quote(item.text));
		}
		sb.AppendLine("[end]");
		return sb.ToString();
	}
}
