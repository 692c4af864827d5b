using System.Collections;
using UnityEngine;

public class MainSoundFX : MonoBehaviour {

	public static MainSoundFX Instance;

	// Set by the settings screen.
	public bool IsSoundOn = true;
	public bool IsMusicOn = true;

	public AudioClip Sfx_Click;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Plays the clip on this object's AudioSource after the delay, only with sound on.
	/// </summary>
	public void PlayEffect (AudioClip clip, float volume = 1, float pitch = 1, float delay = 0) {
		if (IsSoundOn) {
			StartCoroutine (PlayAfter (clip, volume, pitch, delay));
		}
	}

	IEnumerator PlayAfter (AudioClip clip, float volume, float pitch, float delay) {
		yield return new WaitForSeconds (delay);
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play ();
	}
}
