// Stand-in for the device's share sheet: handing the photo over is printed.
using UnityEngine;

public class ShareService : MonoBehaviour {
	public static ShareService Instance;

	void Awake() {
		Instance = this;
	}

	public void ActualShare() {
		Debug.Log("Share: photo handed to the share sheet");
	}
}
