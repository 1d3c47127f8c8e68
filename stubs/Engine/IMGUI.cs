// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutOption).
// Nothing is drawn or laid out: each call adds what it shows to Engine.guiItems (kind, text, GUI.enabled),
// and a Button whose label the host named with Engine.ClickGUI returns true once, if GUI.enabled.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public static bool enabled = true;

		internal static void ResetState()
		{
			enabled = true;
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
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("texture", image == null ? null : image.name); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press("button", text); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
