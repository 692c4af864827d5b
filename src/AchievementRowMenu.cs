using UnityEngine;

/// <summary>
/// One row of the achievements menu: its achievement and the gems it pays once claimed.
/// </summary>
public class AchievementRowMenu : MonoBehaviour {

	public AchievementsManager.ACHIEVEMENTS Achievement;
	public int GemsPrice;
	public PriceAchievementRow PriceRow;

	void OnEnable () {
		PriceRow.SetUp (this, WasClaimed (), AchievementsManager.Instance.IsAchievementUnlocked (Achievement));
	}

	bool WasClaimed () {
		return PlayerPrefs.GetInt ("ACHIEVEMENT_CLAIMED_" + Achievement) == 1;
	}

	/// <summary>
	/// Pays the gems once, and only for an unlocked achievement.
	/// </summary>
	public void ClaimPrice () {
		if (WasClaimed () || !AchievementsManager.Instance.IsAchievementUnlocked (Achievement)) {
			return;
		}
		PlayerPrefs.SetInt ("ACHIEVEMENT_CLAIMED_" + Achievement, 1);

		KuroGame.hintCount += GemsPrice;

		KurosPurchaseEvent ev = new KurosPurchaseEvent ();
		ev.isLevel = false;
		ev.count = GemsPrice;
		EventManager.TriggerEvent ("GemsGifted", ev);

		PriceRow.SetAsClaimed ();
	}
}
