using UnityEngine;

public class AchievementsManager : MonoBehaviour {

	public static AchievementsManager Instance;

	public enum ACHIEVEMENTS { FIRST_LEVEL, FIRST_WORLD, ALL_WORLDS, NO_UNDO, DAILY_STREAK }

	void Awake () {
		Instance = this;
	}

	public bool IsAchievementUnlocked (ACHIEVEMENTS achievement) {
		return PlayerPrefs.GetInt ("ACHIEVEMENT_UNLOCKED_" + achievement) == 1;
	}

	/// <summary>
	/// Saves the achievement as unlocked and fires AchievementUnlocked, the first time only.
	/// </summary>
	public void UnlockAchievement (ACHIEVEMENTS achievement) {
		if (!IsAchievementUnlocked (achievement)) {
			PlayerPrefs.SetInt ("ACHIEVEMENT_UNLOCKED_" + achievement, 1);
			EventManager.TriggerEvent ("AchievementUnlocked", new GameEventArg ());
		}
	}
}
