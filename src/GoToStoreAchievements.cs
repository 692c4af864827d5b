/*
 * Button handler that, unless the shared button lock is set, plays a click and opens the
 * achievements screen.
 */
using UnityEngine.UI;
using UnityEngine;
public class GoToStoreAchievements : MonoBehaviour {

	
	void Awake()
	{
		gameObject.SetActive(true);
	}
	
	//Button Callback
	public void GoToGoogleAchievements()
	{
		if(CoreServices.Instance.CheckButtonLockLocked())
		return;
		
		MainSoundFX.Instance.PlayEffect(MainSoundFX.Instance.Sfx_Click,0.5f,1f,0);
		
		PlayServices.Instance.ShowAchievements();
	}
}
