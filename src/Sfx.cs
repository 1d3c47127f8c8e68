using UnityEngine;

/// <summary>
/// Plays the game's sound effects: a clip from the list, looked up by its name, once, at the
/// volume the player set (Main.comp.sfxVolume). A name not in the list is ignored.
/// </summary>
public class Sfx : MonoBehaviour
{
	private static Sfx _instance;

	public static Sfx instance
	{
		get
		{
			return Sfx._instance;
		}
	}

	public ObjectListAsset clips;

	private AudioSource _audioSource;

	private void Awake()
	{
		Sfx._instance = this;
		this._audioSource = base.GetComponent<AudioSource>();
	}

	private void OnDestroy()
	{
		Sfx._instance = null;
	}

	public void Play(string clipName)
	{
		foreach (Object obj in this.clips.objects)
		{
			AudioClip clip = obj as AudioClip;
			if (clip != null && clip.name == clipName)
			{
				this._audioSource.PlayOneShot(clip, Main.comp.sfxVolume);
				return;
			}
		}
	}
}
