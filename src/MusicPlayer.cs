/*
 * Keeps one music player alive across scenes, and duplicates destroy themselves in Awake. Each
 * loaded scene's LevelData playlist replaces the current one after a fade-out. Update starts a
 * random track whenever nothing is playing and the listener is not paused.
 */
using UnityEngine;
using System.Collections;

public class MusicPlayer : MonoBehaviour 
{
	public AudioClip[] playlist;
	public float fadeSpeed = 0.5f;
	private float previousVolume;
	private bool started = false;
	private bool fading = false;

	void Awake()
	{
		// The count includes this object, so more than one means a player already exists.
		if( GameObject.FindGameObjectsWithTag("MusicPlayer").Length > 1 )
		{
			Destroy(gameObject); // destroy this when there is another music player
			return;
		}

		DontDestroyOnLoad(gameObject);
		LoadPlaylist();
	}

	void OnLevelWasLoaded(int level)
	{
		LoadPlaylist();
	}

	void LoadPlaylist()
	{
		LevelData levelData = LevelData.Find();

		if( levelData != null && levelData.playlist != null && levelData.playlist.Length > 0 )
		{
			SetPlaylist(levelData.playlist);
		}
	}

	public void SetPlaylist(AudioClip[] newPlaylist)
	{
		// Stopping the running coroutine first keeps two fades from running at once.
		StopCoroutine("SetPlaylistCoroutine");
		StartCoroutine("SetPlaylistCoroutine", newPlaylist);
	}

	IEnumerator SetPlaylistCoroutine(AudioClip[] newPlaylist)
	{
		// A fade cut short by a newer playlist keeps the volume from before it.
		if( !fading )
			previousVolume = GetComponent<AudioSource>().volume;

		// has already a playlist
		if( playlist.Length > 0 && started )
		{
			// Scaling by the volume makes a fade last about 1/fadeSpeed seconds: volume 0.8 at
			// speed 0.5 drops 0.4 per second, which takes 2 seconds.
			float usedFadeSpeed = fadeSpeed * GetComponent<AudioSource>().volume;
			fading = true;

			while( GetComponent<AudioSource>().volume > 0 )
			{
				GetComponent<AudioSource>().volume -= Time.deltaTime * usedFadeSpeed;
				yield return null;
			}
			fading = false;
		}

		started = true;
		playlist = newPlaylist;
		// Restores the volume saved before the fade, so the new track plays at the old level.
		GetComponent<AudioSource>().volume = previousVolume;
		PlayRandomTrack();
	}

	void PlayRandomTrack()
	{
		if( playlist.Length > 0 )
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = playlist[Random.Range(0, playlist.Length)];
			GetComponent<AudioSource>().Play();
		}
	}

	void Update()
	{
		// PauseMenu sets AudioListener.pause, so no new track starts while the game is paused.
		if( playlist.Length > 0 && !GetComponent<AudioSource>().isPlaying && !AudioListener.pause )
			PlayRandomTrack();
	}

	public static MusicPlayer Find()
	{
		return GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<MusicPlayer>();
	}
}
