// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutOption, GUIStyle, GUIContent, GUISkin).
// Nothing is drawn or laid out: each call adds what it shows to Engine.guiItems (kind, text, GUI.enabled),
// and a Button or Toggle whose label the host named with Engine.ClickGUI returns true (a Toggle flips) once,
// if GUI.enabled.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;
		public bool richText = true;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
			richText = other.richText;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { wordWrap = true };
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle { wordWrap = true };
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal readonly string type;
		internal readonly object value;

		internal GUILayoutOption(string type, object value)
		{
			this.type = type;
			this.value = value;
		}
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static bool changed;
		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static Color backgroundColor = new Color(1f, 1f, 1f, 1f);
		public static Color contentColor = new Color(1f, 1f, 1f, 1f);
		static readonly GUISkin defaultSkin = new GUISkin();
		public static GUISkin skin = defaultSkin;

		internal static void ResetState()
		{
			enabled = true;
			changed = false;
			color = backgroundColor = contentColor = new Color(1f, 1f, 1f, 1f);
			skin = defaultSkin;
		}

		internal static void Record(string kind, string text)
		{
			Engine.guiItems.Add(new Engine.GuiItem { kind = kind, text = text, enabled = enabled });
		}

		// True once for the control the host clicked, when the GUI is enabled.
		internal static bool Press(string kind, string text)
		{
			Record(kind, text);
			if (!enabled || text == null || Engine.pendingGuiClick != text) return false;
			Engine.pendingGuiClick = null;
			changed = true;
			return true;
		}

		internal static bool Toggle(bool value, string text)
		{
			return Press("toggle", text) ? !value : value;
		}

		public static void Label(Rect position, string text) { Record("label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text); }
		public static void Box(Rect position, string text) { Record("box", text); }
		public static bool Button(Rect position, string text) { return Press("button", text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Press("button", text); }
		public static bool Toggle(Rect position, bool value, string text) { return Toggle(value, text); }
		public static string TextField(Rect position, string text) { Record("textfield", text); return text; }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", image == null ? null : image.name); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Record("label", content.text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", text); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("box", text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press("button", text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Press("button", text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Press("button", content.text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(value, text); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Toggle(value, text); }
		public static string TextField(string text, params GUILayoutOption[] options) { GUI.Record("textfield", text); return text; }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("textfield", text); return text; }

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("minWidth", minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("maxWidth", maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("minHeight", minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("maxHeight", maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("expandWidth", expand); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("expandHeight", expand); }
	}
}
