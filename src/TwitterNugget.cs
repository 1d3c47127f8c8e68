using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Twitter sharing: keeps the cover of the issue being played as puzzleImage.png, and posts a
/// tweet through the tweet page.
/// </summary>
public class TwitterNugget : MonoBehaviour
{
	private static TwitterNugget m_component = null;

	public static TwitterNugget comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
	}

	/// <summary>
	/// Downloads the cover; a failed download leaves the kept picture as it was.
	/// </summary>
	public IEnumerator getPuzzleImageBytes(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/puzzleImage.png", www.bytes);
		}
		else
		{
			Debug.Log("TwitterNugget: cover download failed: " + www.error);
		}
	}

	public void PostTweet(string text)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text));
	}
}
