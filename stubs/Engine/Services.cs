// Stand-in for Unity's PlayerPrefs (kept in the file PlayerPrefs.txt under Engine.persistentDataPath: read on
// first use, written on Save and at Engine.Shutdown), SystemInfo (read from this machine, which has no graphics
// device or sensors), AndroidJavaClass/AndroidJavaObject (no Android device here: every call answers the type's
// default and nothing throws), and the attributes scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One key a line: type (i, f, s), key and value separated by tabs, with \t, \n and \\ escaped.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return prefs;
				foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					var parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), value = Unescape(parts[2]);
					if (parts[0] == "i") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
					else if (parts[0] == "f") prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
					else prefs[key] = value;
				}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		// Forgets the cache (Engine.Reset); the file is read again on next use.
		internal static void Forget() { prefs = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void Save()
		{
			var keys = new List<string>(Prefs.Keys);
			keys.Sort(StringComparer.Ordinal);
			var sb = new StringBuilder();
			foreach (var key in keys)
			{
				object v = prefs[key];
				string type = v is int ? "i" : v is float ? "f" : "s";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}
	}

	public enum DeviceType { Desktop = 3 }

	public enum NPOTSupport { None = 0 }

	public enum RenderTextureFormat
	{
		ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7,
		DefaultHDR = 9, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16,
		ARGBInt = 17, RGInt = 18, RInt = 19
	}

	/// This machine as Unity's null graphics device sees it: no GPU, no sensors.
	public static class SystemInfo
	{
		static string Read(string file)
		{
			try { return File.Exists(file) ? File.ReadAllText(file).Trim() : null; }
			catch (Exception) { return null; }
		}

		public static string deviceModel { get { return Read("/sys/devices/virtual/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString(); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }

		/// SHA-1 (hex) of the machine id, or of the machine name where there is none.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Read("/etc/machine-id") ?? Read("/var/lib/dbus/machine-id") ?? Environment.MachineName;
				using (var sha = SHA1.Create())
				{
					var sb = new StringBuilder();
					foreach (var b in sha.ComputeHash(Encoding.UTF8.GetBytes(id))) sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
		}

		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "Unknown"; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int maxTextureSize { get { return 0; } }
		public static NPOTSupport npotSupport { get { return NPOTSupport.None; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }

		public static string processorType
		{
			get
			{
				string info = Read("/proc/cpuinfo");
				if (info != null)
					foreach (var line in info.Split('\n'))
						if (line.StartsWith("model name")) return line.Substring(line.IndexOf(':') + 1).Trim();
				return RuntimeInformation.ProcessArchitecture.ToString();
			}
		}

		public static int supportedRenderTargetCount { get { return 0; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsInstancing { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsRenderToCubemap { get { return false; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsSparseTextures { get { return false; } }
		public static int supportsStencil { get { return 0; } }
		public static bool supportsVibration { get { return false; } }
		/// <summary>
		/// Reports the memory the .NET garbage collector may use, in megabytes; this can be less
		/// than the machine's physical RAM, which is what Unity reports.
		/// </summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return false; }
	}

	/// No device: every call answers default(T), a Java object an empty one answering the same; nothing throws.
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
		public T Get<T>(string fieldName) { return Answer<T>(); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		public void Dispose() { }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		/// <summary>
		/// The header text is dropped here, unlike Unity's HeaderAttribute, which keeps it in its
		/// readonly header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}
}
