/*
 * Runs a seven-day cycle of gem rewards whose state lives in PlayerPrefs. CheckDailyReward chooses
 * the day to offer from per-day claimed flags and the last claim time. It then lays out the day
 * cards, scrolls to the current one and opens the popup through an animator trigger. GiveReward
 * records the claim and its timestamp, clears all flags after day 7 so the cycle restarts, adds
 * the day's gems to the hint count and closes the popup. Start only fills in the localized titles
 * and gem counts and expects seven entries in each day array.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;
using DG.Tweening;

public class DailyRewardPopup : MonoBehaviour {

	bool isOpen = false;

	public Transform[] DayContainers;
	public Text[] DayTitleTexts;
	public Text[] DayGemsTexts;
	public Button[] DayClaimButtons;	
	public Transform[] DayTicks;
	public Transform[] DayClaimedsTexts;

	public int CurrentDay; //0 hic bir odul yok, 1-7 bugunku pozisyon
	public RectTransform Content;

	public Material GrayScaleMaterial;

	void OnEnable ()
	{
		
	}

	void OnDisable ()
	{		
		

	}

	void Start()
	{
		for (int i = 0; i < 7; i++) {
			// The translated template has every "1" replaced by the day number, so for i = 2 the
			// title becomes "Day 3 reward".
			string day = TranslationManager.Instance.Translate ("Day 1 reward");
			day = day.Replace ("1", (i + 1).ToString ());
			DayTitleTexts [i].text = day;
			
			int gemsCount = GetGemPrice (i + 1);
			if (gemsCount == 1) {
				
				day = TranslationManager.Instance.Translate ("1 Gem");
			} else {
				
				// Days paying more than one gem use the plural template with "5" swapped for the
				// count; for example, day 5 pays 3 and shows "3 Gems".
				day = TranslationManager.Instance.Translate ("5 Gems");
				day = day.Replace ("5", gemsCount.ToString ());

			}
			DayGemsTexts [i].text = day;

		}
	}	

	/// <summary>
	/// Picks the lowest unclaimed day, and only once 24 hours have passed since the last claim.
	/// Otherwise CurrentDay is 0 and no popup opens.
	/// </summary>
	public void CheckDailyReward()
	{
		CurrentDay = 0;
		// Every branch repeats the same 24-hour check, so if too little time has passed,
		// CurrentDay stays 0 whichever days are still unclaimed.
		if (!WasDayGiven (1) && Did24HoursPassedSinceLastReward ())
		{
			CurrentDay = 1;
		} else if (!WasDayGiven (2) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 2;
		} else if (!WasDayGiven (3) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 3;
		} else if (!WasDayGiven (4) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 4;
		} else if (!WasDayGiven (5) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 5;
		} else if (!WasDayGiven (6) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 6;
		}  else if (!WasDayGiven (7) && Did24HoursPassedSinceLastReward ()) {
			CurrentDay = 7;
		}

		if (CurrentDay > 0) {
			ShowDayReward ();
		}
	}	

	bool Did24HoursPassedSinceLastReward()
	{
		if (PlayerPrefs.HasKey ("LAST_DAILY_REWARD_DATETIME")) {
			// The stored value is the DateTime.Now tick count written as a string by GiveReward.
			DateTime lastRewardDate =  new DateTime (long.Parse (PlayerPrefs.GetString ("LAST_DAILY_REWARD_DATETIME")));
			
			if ((DateTime.Now - lastRewardDate).TotalHours >= 24) {
				return true;
			}
			return false;
		} else {
			// With no stored claim time, as on first launch, the wait counts as over.
			return true;
		}

	}

	bool WasDayGiven(int day)
	{
		// A missing key and a stored 0 both mean not given, and ResetAllRewards writes 0.
		if (PlayerPrefs.HasKey ("DAILY_REWARD_GIVEN_" + day.ToString ()) && PlayerPrefs.GetInt ("DAILY_REWARD_GIVEN_" + day.ToString ()) == 1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Stops GiveReward from paying twice for one showing, and ShowDayReward clears it each time
	/// the popup opens.
	/// </summary>
	bool rewardLock = false;
	void ShowDayReward()
	{	
		rewardLock = false;
		SetUpContent ();
		SetScrollPosition ();

		OpenPopup ();
	}

	public void GiveReward()
	{
		if (!rewardLock) {
			rewardLock = true;						
			
			PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_" + CurrentDay.ToString (), 1);

			// The timestamp is kept even when day 7 resets the cycle, so the next day 1 also waits
			// 24 hours.
			PlayerPrefs.SetString ("LAST_DAILY_REWARD_DATETIME", DateTime.Now.Ticks.ToString () );

			if (CurrentDay == 7) {
				// This runs after the day 7 flag was set, so that flag is cleared as well.
				ResetAllRewards ();
			}

			// The gem count is the same for the hint count and the event; for example, day 6 adds
			// 4.
			KuroGame.hintCount += GetGemPrice(CurrentDay);

			KurosPurchaseEvent ev = new KurosPurchaseEvent ();
			ev.isLevel = false;
			ev.count = GetGemPrice(CurrentDay);

			EventManager.TriggerEvent ("GemsGifted", ev);

			ClosePopup ();


		}
	}

	void OpenPopup()
	{
		// The lock stays held until ClosePopup releases it.
		CoreServices.Instance.PopupLock = true;

		MainSoundFX.Instance.PlayEffect (SoundManagerMulti.Instance.Sfx_PopupShow);

		GetComponent<Animator> ().SetTrigger ("show");

		EventManager.TriggerEvent ("DailyRewardPopupOpened", new GameEventArg ());

		isOpen = true;

		string EVENT_NAME = "dailyRewardPresented";

		Dictionary<string, object> analytics = new Dictionary<string, object> ();
		analytics.Add ("day", CurrentDay);
		Analytics.CustomEvent (EVENT_NAME, analytics);

		OneSignal.RegisterForPushNotifications ();

	}

	void SetUpContent()
	{
		// Index i stands for day i + 1. With CurrentDay 3, indices 0 and 1 show as claimed, index
		// 2 gets the only active claim button, and indices 3 to 6 are grayed out with disabled
		// buttons.
		for (int i = 0; i < 7; i++) {

			//current day
			if (i == CurrentDay-1) {
				DayTicks [i].gameObject.SetActive (false);
				DayClaimedsTexts [i].gameObject.SetActive (false);
				DayClaimButtons [i].gameObject.SetActive (true);
				DayClaimButtons [i].interactable = true;

				foreach (Text t in DayContainers[i].GetComponentsInChildren<Text>()) {					
					t.material = null;
				}
				foreach (Image im in DayContainers[i].GetComponentsInChildren<Image>()) {					
					im.material = null;
				}

			} else if (i < CurrentDay-1) {
				DayTicks [i].gameObject.SetActive (true);
				DayClaimedsTexts [i].gameObject.SetActive (true);
				DayClaimButtons [i].gameObject.SetActive (false);
				DayClaimButtons [i].interactable = false;

				foreach (Text t in DayContainers[i].GetComponentsInChildren<Text>()) {					
					t.material = null;
				}
				foreach (Image im in DayContainers[i].GetComponentsInChildren<Image>()) {					
					im.material = null;
				}


			} else {
				DayTicks [i].gameObject.SetActive (false);
				DayClaimedsTexts [i].gameObject.SetActive (false);
				DayClaimButtons [i].gameObject.SetActive (true);
				DayClaimButtons [i].interactable = false;

				foreach (Text t in DayContainers[i].GetComponentsInChildren<Text>()) {					
					t.material = GrayScaleMaterial;
				}
				foreach (Image im in DayContainers[i].GetComponentsInChildren<Image>()) {					
					im.material = GrayScaleMaterial;
				}

			}
		}
	}

	void SetScrollPosition()
	{
		// Each day has a fixed content offset, and a CurrentDay outside 1 to 7 leaves the scroll
		// position unchanged.
		switch (CurrentDay) {
			case 1:
				Content.anchoredPosition = new Vector3 (0, -980);				
				break;
			case 2:
				Content.anchoredPosition = new Vector3 (0, -760);
				break;
			case 3:
				Content.anchoredPosition = new Vector3 (0, -360);								
				break;
			case 4:
				Content.anchoredPosition = new Vector3 (0, 40);				
				break;
			case 5:
				Content.anchoredPosition = new Vector3 (0, 440);
				break;

			case 6:
				Content.anchoredPosition = new Vector3 (0, 840);
				break;

			case 7:
				Content.anchoredPosition = new Vector3 (0, 1240);
				break;
		}
	}

	public void ClosePopup()
	{
		// Repeated close calls do nothing, so the lock is released and the event fires once per
		// opening.
		if (isOpen) {
			GetComponent<Animator> ().SetTrigger ("hide");
			isOpen = false;
			CoreServices.Instance.PopupLock = false;
			EventManager.TriggerEvent ("DailyRewardPopupClosed", new GameEventArg ());
		}
	}

	void ResetAllRewards()
	{
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_1", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_2", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_3", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_4", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_5", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_6", 0);
		PlayerPrefs.SetInt ("DAILY_REWARD_GIVEN_7", 0);
	}

	int GetGemPrice(int day)
	{
		// A full cycle pays 1+1+2+2+3+4+5 = 18 gems.
		switch (day) {
		case 1:
			return 1;
		case 2:
			return 1;
		case 3:
			return 2;
		case 4:
			return 2;
		case 5:
			return 3;
		case 6:
			return 4;
		case 7:
			return 5;
		}

		// Days outside 1 to 7 fall back to one gem.
		return 1;
	}
}
