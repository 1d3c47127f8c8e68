/*
 * Keeps a background tune playing on one AudioSource. Awake publishes the component through a
 * static instance. Update restarts or switches the clip when playback ends or currentTune changes.
 * The pause flag, set by Pause, Resume and the timed coroutine, stops Update from restarting it.
 */
using System.Collections;
using UnityEngine;

public class Music : MonoBehaviour
{
    private static Music _instance;

    public static Music instance
    {
        get
        {
            return Music._instance;
        }
    }

    private void Awake()
    {
        Music._instance = this;
    }

    private void OnDestroy()
    {
        Music._instance = null;
    }

	private void Start () 
    {
        this._audioSource = base.GetComponent<AudioSource>();
        this.currentTune = Music.Tunes.SELECT_ISSUE_TUNE;
        // NO_TUNE never equals SELECT_ISSUE_TUNE, so the first Update starts the selection tune.
        Music._tunePlaying = Music.Tunes.NO_TUNE;
        this.pauseTune = false;
	}
	
    private void PlayTune()
    {
        // The Tunes value indexes clips.objects, so list order must match enum order.
        this._audioSource.clip = (AudioClip) this.clips.objects[(int) this.currentTune];
        this.SetVolume();
        this._audioSource.Play();
    }

	private void Update()
	{
        // Assigning currentTune is how callers switch tunes; the next frame picks it up.
        if ( ! this._audioSource.isPlaying || this.currentTune != Music._tunePlaying ) {
            if ( ! this.pauseTune ) {
                Music._tunePlaying = this.currentTune;
                this.PlayTune();
            }
        }
	}

    public void Stop()
    {
        this._audioSource.Stop();
    }

    public void Pause()
    {
        this.pauseTune = true;
        this._audioSource.Pause();
    }

    public void Resume()
    {
        this.pauseTune = false;
        this.SetVolume();
        this._audioSource.Play();
    }

    public void SetVolume()
    {
        // With _volumeScale at 1, a musicVolume of 0.5 yields volume 0.5.
        this._audioSource.volume = _volumeScale * Main.comp.musicVolume;
    }

    public IEnumerator PauseTuneTimed( float time )
    {
        this.Pause();
        yield return new WaitForSeconds( time );
        this.Resume();
    }

    public ObjectListAsset clips;

    private AudioSource _audioSource;

    public enum Tunes
    {
        SELECT_ISSUE_TUNE,
        IN_GAME_TUNE,
        NO_TUNE
    }

    private bool pauseTune;

    public Music.Tunes currentTune;
    private static Music.Tunes _tunePlaying;
    private float _volumeScale = 1f;
}
