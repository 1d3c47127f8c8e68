using UnityEngine;

namespace Common.Support
{
	/// <summary>
	/// Layout shorthand for control panel drawers.
	/// </summary>
	public static class CP
	{
		/// <summary>
		/// Width and height as fractions of the screen. For example, LO (0.5f, 0.04f) on a 1080x1920
		/// screen gives 540 by 76.8.
		/// </summary>
		public static GUILayoutOption[] LO (float w, float h)
		{
			return new GUILayoutOption[] { GUILayout.Width (Screen.width * w), GUILayout.Height (Screen.height * h) };
		}
	}
}
