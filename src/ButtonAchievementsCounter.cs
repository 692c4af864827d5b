/*
 * Shows unlocked achievements out of all defined as "unlocked/total" text, refreshing when enabled
 * and on each AchievementUnlocked event until disabled.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
public class ButtonAchievementsCounter : MonoBehaviour {
	public Text CounterText = null;

	void OnEnable () {
	EventManager.StartListening("AchievementUnlocked" , UpdateCounter);
	// Refreshes immediately, because unlocks made while disabled raised no callback here.
	UpdateCounter(null);
	}
	
	void OnDisable()
	{
		EventManager.StopListening("AchievementUnlocked" , UpdateCounter);
	}
	
	void UpdateCounter(GameEventArg ev) {
		int total = 0;
		int unlocked = 0;
		// Total counts every enum value, so three values with one unlocked shows "1/3".
		foreach (AchievementsManager.ACHIEVEMENTS achType in Enum.GetValues(typeof(AchievementsManager.ACHIEVEMENTS)))
		{
			total++;
			unlocked += AchievementsManager.Instance.IsAchievementUnlocked(achType) ? 1 : 0;
		}
		
		CounterText.text = unlocked + "/" + total;
	}
}
