using System.Collections;
using UnityEngine;

/// <summary>
/// Lives in the Boot scene. Fetches every data file from the live or the test base URL and hands
/// each one that arrives to Data; a failed file leaves Data with its bundled copy.
/// </summary>
public class DataDownload : MonoBehaviour
{
	public static DataDownload instance
	{
		get{ return _instance; }
	}
	private static DataDownload _instance = null;

	// Base URLs, e.g. "http://data.example/live/"; a file is fetched from base + name + ".txt".
	public string liveURL = "";
	public string testURL = "";

	private static readonly string[] fileNames = new string[]{
		"CN_Text", "CN_Text_B",
		"CN_Config", "CN_Config_B",
		"CN_Exchange", "CN_Exchange_B",
		"CN_Questions"
	};

	private int _pending = 0;

	void Awake()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}

	public void BeginDownload(bool isLive)
	{
		string baseURL = isLive ? liveURL : testURL;
		// No URL set: nothing to fetch, the bundled data is used.
		if (string.IsNullOrEmpty(baseURL))
		{
			return;
		}

		foreach (string name in fileNames)
		{
			_pending++;
			StartCoroutine(DownloadFile(baseURL + name + ".txt", name));
		}
	}

	private IEnumerator DownloadFile(string url, string name)
	{
		WWW www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			Data.instance.SetDownloadedText(name, www.text);
		}
		else
		{
			Debug.Log("DataDownload: " + name + " failed: " + www.error);
		}
		_pending--;
	}

	// Ends when every request has ended, well or not.
	public IEnumerator WaitUntilCompleted()
	{
		while (_pending > 0)
		{
			yield return null;
		}
	}
}
