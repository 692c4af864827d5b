/*
 * Drives the daily reward popup and the storage permission popup through a freshly built scene and
 * checks their texts, the shared popup lock, Animator triggers, game events and printed output.
 * LastRewardHoursAgo seeds the saved state that the reward check reads: one given flag per claimed
 * day and the time of the last reward as a tick string. Permission outcomes are steered through
 * the ShowRationale and DeviceGrants switches before the popup is opened.
 */
using System;
using PartaGames.Android;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PopupTests : SceneTest {
	/// <summary>
	/// Both properties look the component up on every access, so each test reaches the popup of its
	/// own rebuilt scene.
	/// </summary>
	DailyRewardPopup daily => Find<DailyRewardPopup>();
	GooglePermissionPopup permission => Find<GooglePermissionPopup>();

	/// <summary>
	/// Marks days 1 to daysGiven as given and dates the last reward hours back from now. For
	/// example, (25, 1) flags day 1 and stores a time 25 hours ago, which the tests expect to
	/// unlock day 2.
	/// </summary>
	static void LastRewardHoursAgo(int hours, int daysGiven) {
		for (int day = 1; day <= daysGiven; day++) PlayerPrefs.SetInt("DAILY_REWARD_GIVEN_" + day, 1);
		PlayerPrefs.SetString("LAST_DAILY_REWARD_DATETIME", DateTime.Now.AddHours(-hours).Ticks.ToString());
	}

	[Fact]
	public void DailyRewardFillsTheTranslatedWeekOpensOnDayOneAndPaysOnce() {
		TranslationManager.Instance.Language = TranslationManager.Languages.Turkish;
		// A short run of frames lets the texts refresh after the language switch. Index 2 is the
		// third day's title, and index 5 is the sixth day, which pays 4 gems.
		Engine.RunFrames(0.1f);
		Assert.Equal("3. gün ödülü", daily.DayTitleTexts[2].text);
		Assert.Equal("1 Elmas", daily.DayGemsTexts[0].text);
		Assert.Equal("4 Elmas", daily.DayGemsTexts[5].text);

		var opened = Listen("DailyRewardPopupOpened");
		// The console output of the check is expected to report the presented day and the push
		// notification registration.
		string output = Output(daily.CheckDailyReward);
		Assert.Equal(1, daily.CurrentDay);
		Assert.Single(opened);
		Assert.True(CoreServices.Instance.PopupLock);
		Assert.Equal("show", daily.GetComponent<Animator>().LastTrigger);
		Assert.Equal(-980, daily.Content.anchoredPosition.y);
		Assert.Contains("dailyRewardPresented {day: 1}", output);
		Assert.Contains("registered for push notifications", output);
		Engine.RunFrames(0.1f);
		Assert.Same(SoundManagerMulti.Instance.Sfx_PopupShow, MainSoundFX.Instance.GetComponent<AudioSource>().clip);

		var gifts = Listen("GemsGifted");
		daily.GiveReward();
		// The second call pays nothing: one gem reaches hintCount and only one GemsGifted event
		// fires.
		daily.GiveReward();
		Assert.Equal(1, KuroGame.hintCount);
		Assert.Equal(1, ((KurosPurchaseEvent)Assert.Single(gifts)).count);
		Assert.Equal(1, PlayerPrefs.GetInt("DAILY_REWARD_GIVEN_1"));
		Assert.False(CoreServices.Instance.PopupLock);
		Assert.Equal("hide", daily.GetComponent<Animator>().LastTrigger);

		// Day 1 was just claimed, so the check opens no day and a further GiveReward pays nothing.
		daily.CheckDailyReward();
		daily.GiveReward();
		Assert.Equal(0, daily.CurrentDay);
		Assert.Single(gifts);
	}

	[Fact]
	public void NextDayComesAfter24HoursWithEarlierDaysTickedAndLaterOnesGreyed() {
		// At 23 hours the next day is not due yet, so the popup stays closed and no lock is taken.
		LastRewardHoursAgo(23, 1);
		daily.CheckDailyReward();
		Assert.Equal(0, daily.CurrentDay);
		Assert.False(CoreServices.Instance.PopupLock);

		LastRewardHoursAgo(25, 1);
		daily.CheckDailyReward();
		Assert.Equal(2, daily.CurrentDay);
		// Earlier days show a tick with the claim button hidden. Today's button is claimable with
		// no material, and later titles get the greyscale material.
		Assert.True(daily.DayTicks[0].gameObject.activeSelf);
		Assert.False(daily.DayClaimButtons[0].gameObject.activeSelf);
		Assert.True(daily.DayClaimButtons[1].interactable);
		Assert.Null(daily.DayTitleTexts[1].material);
		Assert.False(daily.DayClaimButtons[2].interactable);
		Assert.Same(daily.GrayScaleMaterial, daily.DayTitleTexts[2].material);
	}

	[Fact]
	public void DaySevenPaysFiveAndStartsTheWeekAgain() {
		// With six days given, day 7 opens. It pays 5 gems and clears all seven given flags, so
		// the week restarts.
		LastRewardHoursAgo(25, 6);
		daily.CheckDailyReward();
		Assert.Equal(7, daily.CurrentDay);
		daily.GiveReward();
		Assert.Equal(5, KuroGame.hintCount);
		for (int day = 1; day <= 7; day++) Assert.Equal(0, PlayerPrefs.GetInt("DAILY_REWARD_GIVEN_" + day));
	}

	[Fact]
	public void GrantedPermissionSharesASecondLater() {
		// With a rationale due and the device granting, the share is printed only after a half
		// second plus another half second, with the allow button selected in between.
		AndroidPermissionManager.ShowRationale = true;
		PermissionGranterUnity.DeviceGrants = true;
		permission.OpenPopup();
		Assert.Equal("Allow Storage permission to share your photos", permission.TextPermissionAsk.text);
		Assert.Equal("Yes!", permission.AllowButtonText.text);

		Assert.DoesNotContain("Share", Output(permission.AllowPermission));
		Engine.RunFrames(0.5f);
		Assert.Same(permission.AllowButton.gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.Contains("Share: photo handed to the share sheet", Output(() => Engine.RunFrames(0.5f)));
	}

	[Fact]
	public void FirstRequestAsksTheDeviceAndAfterDontAskAgainTheAppSettingsOpen() {
		// Without a rationale, the first Allow asks the device and opens no activity. The next
		// open switches to the settings text, and Allow then starts the app details settings
		// intent.
		AndroidPermissionManager.ShowRationale = false;
		permission.OpenPopup();
		Assert.Equal("Yes!", permission.AllowButtonText.text);
		Assert.DoesNotContain("startActivity", Output(permission.AllowPermission));

		permission.OpenPopup();
		Assert.Equal("Change permission in your device's app settings. Allow Storage permission to share your photos", permission.TextPermissionAsk.text);
		Assert.Equal("Settings", permission.AllowButtonText.text);
		Assert.Contains(".startActivity(new android.content.Intent(android.settings.APPLICATION_DETAILS_SETTINGS", Output(permission.AllowPermission));
	}

	[Fact]
	public void RefusedPermissionSharesNothingAndEachOpenClosesOnce() {
		AndroidPermissionManager.ShowRationale = true;
		PermissionGranterUnity.DeviceGrants = false;
		// A refused grant closes the popup once and shares nothing for 1.5 seconds. Calling
		// NoThanks twice closes the second open only once, so the total is 2.
		var closed = Listen("GooglePermissionPopupClosed");
		permission.OpenPopup();
		permission.AllowPermission();
		Assert.DoesNotContain("Share", Output(() => Engine.RunFrames(1.5f)));
		Assert.Single(closed);

		permission.OpenPopup();
		permission.NoThanks();
		permission.NoThanks();
		Assert.Equal(2, closed.Count);
	}
}
