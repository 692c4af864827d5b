using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class BigFinale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Records the session count and session time when the finale first appears.
		string EVENT_NAME = "FinaleSHOWN";

		Dictionary<string, object> analytics = new Dictionary<string, object> ();
		analytics.Add("session",UsageManager.Instance.SESSION_COUNT);
		analytics.Add("session_time",UsageManager.Instance.SESSION_TIME);
		Analytics.CustomEvent(EVENT_NAME, analytics);


		// Game controls are hidden for the whole finale.
		ControllerManager.Instance.Hide ();
		
	}

	//call me via finale
	public void End() {
		EventManager.TriggerEvent ("FinaleEnd", new GameEventArg());
	}

	//call me via finale timeline
	public void PlayMusic() {
		
		// Music plays only when both sound and music are enabled.
		if (MainSoundFX.Instance.IsSoundOn && MainSoundFX.Instance.IsMusicOn) {
			GetComponent<AudioSource> ().Play();
		}

	}
	//call me via finale end
	public void DownMusic() {
		// Fires FinaleStart, even though the method is named for lowering the music.
		EventManager.TriggerEvent ("FinaleStart", new GameEventArg());
	}

}
