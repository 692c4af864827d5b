// Stand-in for Google Play Games: opening the achievements screen is printed.
using UnityEngine;

public class PlayServices : MonoBehaviour {
	public static PlayServices Instance;

	void Awake() {
		Instance = this;
	}

	public void ShowAchievements() {
		Debug.Log("Play Games: achievements screen opened");
	}
}
