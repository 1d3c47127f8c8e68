// Stand-in for Unity's assets: Rect, Texture, Texture2D (decoded and encoded through StbImageSharp and
// StbImageWriteSharp), Sprite, TextAsset and Resources, which reads the files under Engine.resourcesPath.
// A Resources path names a file without its extension. Image files (.png, .jpg) load as Texture2D or Sprite,
// .json files as assets of the ScriptableObject type asked for (public and [SerializeField] fields filled by
// name, nested objects by their fields, e.g. a Color as {"r":1,"g":0,"b":0,"a":1}; a string for an Object field
// is loaded as a Resources path), any other file as TextAsset. Loaded assets are kept until UnloadUnusedAssets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public override string ToString()
		{
			return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		// RGBA, 4 bytes a pixel, rows in the order the image file has them.
		byte[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		/// Replaces size and pixels with the decoded PNG or JPG; false, leaving the texture as it was, for other data.
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try
			{
				img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			if (img == null || img.Data == null) return false;
			width = img.Width;
			height = img.Height;
			pixels = img.Data;
			return true;
		}

		public byte[] EncodeToPNG()
		{
			using (var ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		public byte[] EncodeToJPG()
		{
			return EncodeToJPG(75);
		}

		public byte[] EncodeToJPG(int quality)
		{
			using (var ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
				return ms.ToArray();
			}
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		/// <summary>
		/// This stub keeps only the rect and ignores the texture and pivot, unlike Unity, whose
		/// Sprite gives them back through its texture and pivot properties.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect };
		}
	}

	public class TextAsset : Object
	{
		string _text;

		internal TextAsset(byte[] bytes)
		{
			using (var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
				_text = r.ReadToEnd();
		}

		public string text { get { return _text; } }

		public override string ToString()
		{
			return _text;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(Engine.resourcesPath, path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			var files = new List<string>();
			foreach (var f in Directory.GetFiles(dir))
			{
				if (Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name) files.Add(f);
			}
			files.Sort(StringComparer.Ordinal);
			foreach (var f in files)
			{
				var asset = LoadFile(f, systemTypeInstance);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Every cached asset is dropped here, whether or not anything still holds it, so a
			// later Load builds a new instance. Unity unloads only assets that nothing references,
			// and a Load of an asset that is still held returns the same object.
			loaded.Clear();
			return new AsyncOperation();
		}

		internal static void Forget()
		{
			loaded.Clear();
		}

		static bool IsImage(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return ext == ".png" || ext == ".jpg" || ext == ".jpeg";
		}

		static Object LoadFile(string file, Type type)
		{
			string kind;
			// Unity's Resources loads a .json file as a TextAsset and reads ScriptableObjects only
			// from .asset files. This stub instead builds the requested ScriptableObject type from
			// the JSON.
			bool json = Path.GetExtension(file).ToLowerInvariant() == ".json";
			if (IsImage(file))
				kind = typeof(Sprite).IsAssignableFrom(type) ? "sprite" : "texture";
			else if (json && typeof(ScriptableObject).IsAssignableFrom(type))
				kind = "asset";
			else
				kind = "text";
			if (kind == "asset")
			{
				if (type.IsAbstract || type == typeof(ScriptableObject)) return null;
				kind = "asset:" + type.FullName;
			}
			string key = file + "|" + kind;
			Object cached;
			if (loaded.TryGetValue(key, out cached) && cached != null) return cached;

			Object asset;
			string assetName = Path.GetFileNameWithoutExtension(file);
			if (kind == "texture")
			{
				var tex = new Texture2D(2, 2);
				if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
				asset = tex;
			}
			else if (kind == "sprite")
			{
				var tex = (Texture2D)LoadFile(file, typeof(Texture2D));
				if (tex == null) return null;
				asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			else if (kind == "text")
			{
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			else
			{
				var so = (ScriptableObject)Activator.CreateInstance(type, true);
				using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
					Fill(so, type, doc.RootElement);
				asset = so;
				asset.name = assetName;
				Call(so, "Awake");
				Call(so, "OnEnable");
			}
			asset.name = assetName;
			loaded[key] = asset;
			return asset;
		}

		static void Call(object o, string method)
		{
			for (var t = o.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { m.Invoke(o, null); return; }
			}
		}

		// Sets the fields Unity would serialize (public, or marked [SerializeField]) from the JSON object's properties of the same name.
		static void Fill(object target, Type type, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			for (var t = type; t != null && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					JsonElement v;
					if (json.TryGetProperty(f.Name, out v)) f.SetValue(target, Convert(v, f.FieldType));
				}
			}
		}

		static object Convert(JsonElement v, Type t)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if (t.IsPrimitive || t == typeof(decimal))
				return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Load(v.GetString(), t) : null;
			if (t.IsArray)
			{
				var items = ConvertList(v, t.GetElementType());
				var arr = Array.CreateInstance(t.GetElementType(), items.Count);
				items.CopyTo(arr, 0);
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var item in ConvertList(v, t.GetGenericArguments()[0])) list.Add(item);
				return list;
			}
			object o = Activator.CreateInstance(t, true);
			Fill(o, t, v);
			return o;
		}

		static ArrayList ConvertList(JsonElement v, Type element)
		{
			var items = new ArrayList();
			if (v.ValueKind == JsonValueKind.Array)
				foreach (var e in v.EnumerateArray()) items.Add(Convert(e, element));
			return items;
		}
	}
}
