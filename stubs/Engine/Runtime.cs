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
		public static float deltaTime { get { return (float)(Step * scale); } }
		public static float unscaledDeltaTime { get { return (float)Step; } }
		public static float time { get { return (float)now; } }
		/// Game time too, so runs are repeatable.
		public static float realtimeSinceStartup { get { return (float)unscaled; } }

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
		OSXEditor = 0, Android = 11
	}

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;

		/// Engine.persistentDataPath, created if missing.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Engine.persistentDataPath);
				return Engine.persistentDataPath;
			}
		}

		/// Builds the host's scene of that name (additively) at the end of the frame.
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name); }

		public static void Quit() { Engine.quitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			try
			{
				var h = logMessageReceived;
				if (h != null) h(condition, stackTrace, type);
			}
			catch (Exception) { }
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// Keys come only from Engine.SetKeyDown (down during one frame); there is no mouse or touch.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, ""); }
		public static void LogError(object message) { Write(LogType.Error, message, ""); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, ""); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), ""); }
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
