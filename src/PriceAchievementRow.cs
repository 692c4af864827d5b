/*
 * Shows an achievement row's reward state with three UI pieces: a tick once claimed, or a claim
 * button plus price once unlocked. Claim forwards to the row given to SetUp, so SetUp must run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PriceAchievementRow : MonoBehaviour {
	public Transform Tick;
	public Button ButtonClaim;
	public Transform Price;

	AchievementRowMenu AchievementRow;
	
	public void SetUp (AchievementRowMenu achievementRow, bool wasClaimed, bool wasUnlocked){
        AchievementRow = achievementRow;

		// All three start hidden, so a row neither claimed nor unlocked shows nothing; claimed
		// wins when both flags are true.
		Tick.gameObject.SetActive(false);
		ButtonClaim.gameObject.SetActive(false);
		Price.gameObject.SetActive(false);

		if (wasClaimed){
			SetAsClaimed();
		}else if (wasUnlocked){
			SetAsToClaim();
		}
	}

	public void SetAsClaimed(){
		ButtonClaim.gameObject.SetActive(false);
		Price.gameObject.SetActive(false);
		Tick.gameObject.SetActive(true);
	}

	public void SetAsToClaim(){
		Tick.gameObject.SetActive(false);
		ButtonClaim.gameObject.SetActive(true);
		Price.gameObject.SetActive(true);
	}

	public void Claim(){
        AchievementRow.ClaimPrice ();
	}
}
