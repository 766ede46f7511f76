using UnityEngine;
using System.Collections.Generic;

/**
 * Plays the game's sounds and its music from Resources/Sounds; the volumes chosen in the menu hold in every scene
 */
public class SoundManager : MonoBehaviour {

	private static float soundVolume = 1.0f;				//volume of the sounds, 0 to 1
	private static float musicVolume = 1.0f;				//volume of the music, 0 to 1

	private static GameObject speaker = null;				//root of the object holding the audio sources
	private static AudioSource music = null;				//root of the music's audio source
	private static Dictionary<string, AudioSource> sounds;	//audio source of each sound played, by name

	/**
	 * Starts the music
	 */
	void Start () {
		speaker = gameObject;
		sounds = new Dictionary<string, AudioSource> ();
		music = gameObject.AddComponent<AudioSource> ();
		music.clip = Resources.Load<AudioClip> ("Sounds/music");
		music.loop = true;
		music.volume = musicVolume;
		music.Play ();
	}

	public static void PlaySound (string name) {
		if (!sounds.ContainsKey (name)) {
			sounds [name] = speaker.AddComponent<AudioSource> ();
			sounds [name].clip = Resources.Load<AudioClip> ("Sounds/" + name);
		}
		sounds [name].volume = soundVolume;
		sounds [name].Play ();
	}

	public static void StopSound (string name) {
		if (sounds.ContainsKey (name))
			sounds [name].Stop ();
	}

	public static bool SoundIsPlaying (string name) {
		return sounds.ContainsKey (name) && sounds [name].isPlaying;
	}

	public static void ChangeSoundVolume (float volume) {
		soundVolume = volume;
	}

	public static void ChangeMusicVolume (float volume) {
		musicVolume = volume;
		music.volume = volume;
	}
}
