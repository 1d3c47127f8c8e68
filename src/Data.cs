using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves the text of the game's data files: the copy DataDownload fetched, when there is one,
/// else the copy bundled under Resources.
/// </summary>
public class Data
{
	private static Data _instance = null;

	public static Data instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Data();
			}
			return _instance;
		}
	}

	private Dictionary<string, string> _downloaded = new Dictionary<string, string>();

	public void SetDownloadedText(string name, string text)
	{
		_downloaded[name] = text;
	}

	public string GetText(string name)
	{
		string text;
		if (_downloaded.TryGetValue(name, out text))
		{
			return text;
		}
		return Resources.Load<TextAsset>(name).text;
	}

	public string GetVersion()
	{
		return "Version number: " + AndroidUtils.version;
	}
}
