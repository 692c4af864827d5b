using UnityEngine;

public class CoreServices : MonoBehaviour {

	public static CoreServices Instance;

	// A popup or a screen transition is on screen.
	public bool PopupLock = false;
	public bool TransitionLock = false;

	/// <summary>
	/// Seconds after an accepted tap during which other buttons are refused.
	/// </summary>
	public float ButtonLockTime = 0.5f;

	float lastAcceptedTapTime = float.NegativeInfinity;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// True while the last accepted tap is less than ButtonLockTime old; otherwise accepts this tap,
	/// taking the lock, and returns false.
	/// </summary>
	public bool CheckButtonLockLocked () {
		if (Time.time - lastAcceptedTapTime < ButtonLockTime) {
			return true;
		}
		lastAcceptedTapTime = Time.time;
		return false;
	}
}
