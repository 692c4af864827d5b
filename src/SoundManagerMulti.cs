/*
 * Holds the popup-show clip, reached through Instance once Awake has run.
 */
using UnityEngine;

public class SoundManagerMulti : MonoBehaviour {

	public static SoundManagerMulti Instance;

	public AudioClip Sfx_PopupShow;

	void Awake () {
		Instance = this;
	}
}
