/*
 * Plays the menu, in-game and victory music on the AudioSource beside it and survives scene
 * loads like ApplicationController; a later copy destroys itself. Asking for the clip that is
 * already playing leaves it playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour
{
	public AudioClip menuMusic;
	public AudioClip inGameMusic;
	public AudioClip victoryMusic;

	private static MusicController instance = null;

	private void Awake ()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void PlayMenuMusic ()
	{
		Play (menuMusic, true);
	}

	public void PlayInGameMusic ()
	{
		Play (inGameMusic, true);
	}

	public void PlayVictoryMusic ()
	{
		Play (victoryMusic, false);
	}

	public void SetVolume (float volume)
	{
		audio.volume = volume;
	}

	private void Play (AudioClip clip, bool loop)
	{
		AudioSource source = audio;
		if (source.clip == clip && source.isPlaying) {
			return;
		}

		source.clip = clip;
		source.loop = loop;
		source.Play ();
	}
}
