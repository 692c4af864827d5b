using UnityEngine;

public class UsageManager : MonoBehaviour {

	public static UsageManager Instance;

	// App starts so far, this one included.
	public int SESSION_COUNT;
	// Seconds of this session.
	public float SESSION_TIME;

	// Set by the level loading.
	public int CurrentZone;
	public int CurrentLevelNumber;

	/// <summary>
	/// Seconds since the last accepted video offer; not saved, so it starts at 0 each session.
	/// </summary>
	public float RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME;

	void Awake () {
		Instance = this;
		SESSION_COUNT = PlayerPrefs.GetInt ("SESSION_COUNT") + 1;
		PlayerPrefs.SetInt ("SESSION_COUNT", SESSION_COUNT);
	}

	void Update () {
		SESSION_TIME += Time.deltaTime;
		RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME += Time.deltaTime;
	}
}
