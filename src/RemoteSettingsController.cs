using UnityEngine;
using Facebook.Unity;

public class RemoteSettingsController : MonoBehaviour {

	public static RemoteSettingsController Instance;

	public bool _REMOTE_SETTING_OFFER_ALL_LEVELS = false;
	public int _REMOTE_SETTING_FORCED_PROFILE = 0;


	void Awake () {
		// Only the first instance becomes Instance; later ones never replace it.
		if (Instance == null){
			Instance = this;

			// Keeps the first instance alive across scene loads; a later copy goes with its scene.
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public bool REMOTE_SETTING_OFFER_ALL_LEVELS{
		get{ return _REMOTE_SETTING_OFFER_ALL_LEVELS; }
		set{ _REMOTE_SETTING_OFFER_ALL_LEVELS = value; }
	}

	/// <summary>
	/// Same field as the public one above; the default is 0.
	/// </summary>
	public int REMOTE_SETTING_FORCED_PROFILE{
		get{ return _REMOTE_SETTING_FORCED_PROFILE; }
		set{ _REMOTE_SETTING_FORCED_PROFILE = value; }
	}

}
