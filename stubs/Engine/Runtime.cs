// Stand-in for Unity's runtime services: Time (a fixed 1/60 s a frame, advanced by Engine.Step), Application
// (an Android player: scene loads queued for the end of the frame, Quit flags Engine.quitRequested, OpenURL
// logs the URL), Screen (size set by the host), Input (keys set by the host for one frame; no touches) and
// Debug (one line a message on the console, also raised through Application.logMessageReceived).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		const double Step = 1.0 / 60.0;
		static double now, unscaled;
		static float scale = 1f;

		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float deltaTime { get { return (float)(Step * scale); } }
		public static float unscaledDeltaTime { get { return (float)Step; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float time { get { return (float)now; } }
		public static float unscaledTime { get { return (float)unscaled; } }
		/// Game time too, so runs are repeatable.
		public static float realtimeSinceStartup { get { return (float)unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)now; } }

		internal static double timeD { get { return now; } }

		internal static void Advance()
		{
			frameCount++;
			unscaled += Step;
			now += Step * scale;
		}

		internal static void ResetClock()
		{
			frameCount = 0;
			now = unscaled = 0;
			scale = 1f;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public enum SystemLanguage { English = 10, Unknown = 42 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static string identifier { get { return "com.example.game"; } }
		public static string productName { get { return "Game"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return Engine.loadedScene; } }

		/// Engine.persistentDataPath, created if missing.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Engine.persistentDataPath);
				return Engine.persistentDataPath;
			}
		}

		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static string dataPath { get { return Engine.resourcesPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.resourcesPath, "StreamingAssets"); } }

		/// Builds the host's scene of that name (additively) at the end of the frame.
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name); }

		public static void Quit() { Engine.quitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		[Obsolete("Use logMessageReceived")]
		public static void RegisterLogCallback(LogCallback handler)
		{
			logMessageReceived = null;
			if (handler != null) logMessageReceived += handler;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			try
			{
				var h = logMessageReceived;
				if (h != null) h(condition, stackTrace, type);
				h = logMessageReceivedThreaded;
				if (h != null) h(condition, stackTrace, type);
			}
			catch (Exception) { }
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static float dpi { get { return 320f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319,
		Mouse0 = 323, Mouse1 = 324
	}

	/// Keys come only from Engine.SetKeyDown (down during one frame); there is no mouse or touch.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool anyKey { get { return Engine.keysDown.Count > 0; } }
		public static bool anyKeyDown { get { return Engine.keysDown.Count > 0; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, ""); }
		public static void LogError(object message) { Write(LogType.Error, message, ""); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, ""); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), ""); }
		public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), ""); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), ""); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, ScriptFrames(exception.StackTrace)); }

		// The stack trace without the frames of the reflection call that ran the script.
		static string ScriptFrames(string trace)
		{
			if (trace == null) return "";
			var lines = new System.Collections.Generic.List<string>();
			foreach (var line in trace.Split('\n'))
				if (line.IndexOf(" System.Reflection.", StringComparison.Ordinal) < 0 && line.IndexOf("InvokeStub_", StringComparison.Ordinal) < 0) lines.Add(line.TrimEnd('\r'));
			return string.Join("\n", lines);
		}
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Break() { }

		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", ""); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, ""); }

		static readonly object gate = new object();

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Warning ? "[Warning] " : type == LogType.Log ? "" : "[Error] ";
			lock (gate)
			{
				Console.Out.WriteLine(prefix + text);
				if (type == LogType.Exception && stackTrace.Length > 0) Console.Out.WriteLine(stackTrace);
			}
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
