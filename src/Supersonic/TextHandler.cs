using System;
using System.Collections.Generic;

namespace Supersonic {
	/// <summary>
	/// Static key/string table for the game's texts. The text is tab-separated: the first line
	/// names the columns (KEY, ENGLISH, ...), every later line holds one key and its strings.
	/// </summary>
	public static class TextHandler {

		private static Dictionary<string, string> m_Dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Replaces the whole table with the column of the given language.
		/// </summary>
		public static void SetUpTextFile(string text, string language) {
			m_Dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			string[] lines = TextUtils.Lines(text);
			string[] header = lines[0].Split('\t');
			int column = Array.IndexOf(header, language);

			for (int i = 1; i < lines.Length; i++) {
				string[] tokens = lines[i].Split('\t');
				if (tokens[0].Length == 0)
					continue;
				string val = string.Empty;
				if (column > 0 && column < tokens.Length)
					val = tokens[column];
				m_Dictionary[tokens[0]] = val;
			}
		}

		/// <summary>
		/// An unknown key gives an empty string, as ConfigHandler does.
		/// </summary>
		public static string GetString(string key) {
			string val;
			if (m_Dictionary.TryGetValue(key, out val))
				return val;
			return string.Empty;
		}
	}
}
