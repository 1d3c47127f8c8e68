using System;
using System.Collections.Generic;

namespace Supersonic {
	/// <summary>
	/// Splits data text into lines. Blank lines are kept; a LineFilter keeps only the lines that
	/// start with one of its required prefixes.
	/// </summary>
	public static class TextUtils {

		public class StartsWith {
			public string[] m_Require;
		}

		public class LineFilter {
			public StartsWith m_StartsWith = new StartsWith();
		}

		public static string[] Lines(string text) {
			return text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
		}

		public static string[] Lines(string text, LineFilter filter) {
			List<string> kept = new List<string>();
			string[] require = filter.m_StartsWith.m_Require;
			foreach (string line in Lines(text)) {
				foreach (string prefix in require) {
					if (line.StartsWith(prefix, StringComparison.Ordinal)) {
						kept.Add(line);
						break;
					}
				}
			}
			return kept.ToArray();
		}
	}
}
