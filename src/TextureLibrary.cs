/*
 * Keeps downloaded celebrity pictures in a file cache. A caller checks DoesTextureExist and, if
 * the file is missing, calls DownloadTexture, which marks the name as downloading until its
 * coroutine has written the picture to the cache and called back. InstantiateTexture builds a
 * texture from the cached bytes, so the file must exist first.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Celebrity pictures downloaded from the web (baseURL + name + ".png") into a cache under
/// persistentDataPath.
/// </summary>
public class TextureLibrary : MonoBehaviour
{
	public string baseURL = "http://images.example/celebs/";

	public static TextureLibrary instance
	{
		get{ return _instance; }
	}
	private static TextureLibrary _instance = null;

	/// <summary>
	/// A name is added before the coroutine starts and removed just before onDone runs, whether the
	/// download failed or not.
	/// </summary>
	private HashSet<string> _downloading = new HashSet<string>();

	void Awake()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}

	private string CachePath(string name)
	{
		return Application.persistentDataPath + "/Celebs/" + name + ".png";
	}

	public bool IsTextureDownloading(string name)
	{
		return _downloading.Contains(name);
	}

	public bool DoesTextureExist(string name)
	{
		return File.Exists(CachePath(name));
	}

	public Texture2D InstantiateTexture(string name)
	{
		// LoadImage resizes this 2x2 placeholder to the size of the loaded image.
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(CachePath(name)));
		return texture;
	}

	/// <summary>
	/// onDone gets true when the picture arrived and is cached, false otherwise.
	/// </summary>
	public void DownloadTexture(string name, System.Action<bool> onDone)
	{
		_downloading.Add(name);
		StartCoroutine(DownloadCR(name, onDone));
	}

	private IEnumerator DownloadCR(string name, System.Action<bool> onDone)
	{
		WWW www = new WWW(baseURL + name + ".png");
		yield return www;

		bool success = string.IsNullOrEmpty(www.error);
		if (success)
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/Celebs");
			File.WriteAllBytes(CachePath(name), www.bytes);
		}
		_downloading.Remove(name);
		onDone(success);
	}
}
