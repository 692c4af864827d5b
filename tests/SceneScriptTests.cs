/*
 * Checks single scene scripts against a freshly built scene: screen aspect adjustments, the
 * finale, achievement counters and rows, the leaderboard crown, the ad button, the store button
 * lock, confetti, the remote settings singleton, long press undo and the world progress bar. Build
 * rebuilds the scene at a given screen size and clears saved prefs and hints, so every test can
 * change shared singletons freely.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneScriptTests : SceneTest {

	[Fact]
	public void TallScreenMovesAndScalesTheOffsetObjectOthersLeaveIt() {
		// 1080×2340 is the tall case, in which the bar moves down 60 and shrinks to 0.9. The
		// 1080×1920 rebuild leaves the bar at the origin with unit scale.
		Build(1080, 2340);
		Transform bar = Find<AdjustOffsetForIphoneX>().transform;
		Assert.Equal(new Vector3(0, -60), bar.position);
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), bar.localScale);

		Build(1080, 1920);
		bar = Find<AdjustOffsetForIphoneX>().transform;
		Assert.Equal(Vector3.zero, bar.position);
		Assert.Equal(new Vector3(1, 1, 1), bar.localScale);
	}

	[Fact]
	public void TallScreenSwapsTheCameraOfEveryCanvas() {
		Build(1080, 2340);
		CameraAdjustments cameras = Find<CameraAdjustments>();
		Assert.False(cameras.defaultCamera.gameObject.activeSelf);
		Assert.True(cameras.iphoneXCamera.gameObject.activeSelf);
		// The scene holds exactly two canvases, and both must render through the iPhone X camera
		// once the default camera is turned off.
		Canvas[] canvases = GameObject.FindObjectsOfType<Canvas>();
		Assert.Equal(2, canvases.Length);
		Assert.All(canvases, c => Assert.Same(cameras.iphoneXCamera.GetComponent<Camera>(), c.worldCamera));
	}

	[Fact]
	public void FinaleReportsTheSessionHidesTheControlsAndPlaysMusicOnlyWithMusicOn() {
		// The first 0.1 seconds of frames report the finale with session 1 and hide the game
		// controls.
		Assert.Contains("FinaleSHOWN {session: 1, session_time: 0.1}", Output(() => Engine.RunFrames(0.1f)));
		Assert.False(ControllerManager.Instance.GameControls.activeSelf);

		BigFinale finale = Find<BigFinale>();
		// PlayMusic starts the finale's AudioSource only while IsMusicOn is true.
		MainSoundFX.Instance.IsMusicOn = false;
		finale.PlayMusic();
		Assert.False(finale.GetComponent<AudioSource>().isPlaying);
		MainSoundFX.Instance.IsMusicOn = true;
		finale.PlayMusic();
		Assert.True(finale.GetComponent<AudioSource>().isPlaying);

		// End fires FinaleEnd once, and DownMusic fires FinaleStart once.
		var ends = Listen("FinaleEnd");
		var starts = Listen("FinaleStart");
		finale.End();
		Assert.Single(ends);
		finale.DownMusic();
		Assert.Single(starts);
	}

	[Fact]
	public void AchievementsCounterFollowsUnlocks() {
		Text counter = Find<ButtonAchievementsCounter>().CounterText;
		// The total is the number of achievement enum values. Unlocking the same achievement twice
		// counts once.
		int total = Enum.GetValues(typeof(AchievementsManager.ACHIEVEMENTS)).Length;
		Assert.Equal("0/" + total, counter.text);
		AchievementsManager.Instance.UnlockAchievement(AchievementsManager.ACHIEVEMENTS.NO_UNDO);
		AchievementsManager.Instance.UnlockAchievement(AchievementsManager.ACHIEVEMENTS.NO_UNDO);
		Assert.Equal("1/" + total, counter.text);
	}

	/// <summary>
	/// The friends score 900, 700 and 500. 1000 ranks first, 800 second, 600 third and 100 fourth.
	/// Only second and third show the crown (silver and bronze); in the other cases the sprite is
	/// null and the crown offset is hidden.
	/// </summary>
	[Theory]
	[InlineData(1000, null, false)]
	[InlineData(800, "crown-silver", true)]
	[InlineData(600, "crown-bronze", true)]
	[InlineData(100, null, false)]
	public void CrownFollowsTheRankAmongFriends(int score, string sprite, bool crownShown) {
		FacebookSocial.Instance.SignIn("me", score);
		FacebookSocial.Instance.AddFriend("ann", 900);
		FacebookSocial.Instance.AddFriend("bob", 500);
		FacebookSocial.Instance.AddFriend("cid", 700);
		ButtonLeaderboardCrown crown = Find<ButtonLeaderboardCrown>();
		crown.UpdateCrown();
		// The null-conditional keeps a missing sprite as a null name instead of throwing.
		Assert.Equal(sprite, crown.CrownImage.sprite?.name);
		Assert.Equal(crownShown, crown.Offset.gameObject.activeSelf);
	}

	[Fact]
	public void AdButtonIsGreyedWithoutAVideoAndRestoredWithOne() {
		// No rewarded video is ready at start, so the button is disabled and every child image
		// carries the greyscale material.
		CallAdButton button = Find<CallAdButton>();
		Assert.False(button.GetComponent<Button>().interactable);
		Assert.All(button.GetComponentsInChildren<Image>(), i => Assert.Same(button.GrayScaleUIMaterial, i.material));

		AdsManager.Instance.RewardedVideoReady = true;
		// Disabling and re-enabling the object makes the button check the video again, after which
		// it is interactable and the materials are cleared.
		button.gameObject.SetActive(false);
		button.gameObject.SetActive(true);
		Assert.True(button.GetComponent<Button>().interactable);
		Assert.All(button.GetComponentsInChildren<Image>(), i => Assert.Null(i.material));
	}

	[Fact]
	public void AchievementsButtonClicksAndOpensPlayGamesOncePerButtonLock() {
		GoToStoreAchievements button = Find<GoToStoreAchievements>();
		// Both clicks fall within one button lock, so Play Games opens once, with the click sound
		// at volume 0.5. Once ButtonLockTime has passed, a click opens it again.
		string output = Output(() => {
			button.GoToGoogleAchievements();
			button.GoToGoogleAchievements();
			Engine.RunFrames(0.1f);
		});
		Assert.Single(output.Split('\n'), line => line == "Play Games: achievements screen opened");
		AudioSource sound = MainSoundFX.Instance.GetComponent<AudioSource>();
		Assert.Same(MainSoundFX.Instance.Sfx_Click, sound.clip);
		Assert.Equal(0.5f, sound.volume);

		Engine.RunFrames(CoreServices.Instance.ButtonLockTime);
		Assert.Contains("achievements screen opened", Output(button.GoToGoogleAchievements));
	}

	[Fact]
	public void ConfettiGravityFollowsTheGridSize() {
		// The expected gravity of 15 is tied to grid size 4.
		Assert.Equal(4, KuroGame.GridSize);
		Assert.Equal(15, Find<KuroCelebrationParticlesConfite>().GetComponent<ParticleSystem>().main.gravityModifier);
	}

	[Fact]
	public void AchievementRowShowsItsStateAndPaysItsClaimOnce() {
		AchievementRowMenu row = Find<AchievementRowMenu>();
		PriceAchievementRow price = row.PriceRow;
		// A locked achievement shows no tick, claim button or price, and claiming it pays nothing.
		Assert.False(price.Tick.gameObject.activeSelf || price.ButtonClaim.gameObject.activeSelf || price.Price.gameObject.activeSelf);
		price.Claim();
		Assert.Equal(0, KuroGame.hintCount);

		AchievementsManager.Instance.UnlockAchievement(row.Achievement);
		// Re-enabling the row refreshes it after the unlock, which shows the claim button and
		// price.
		row.gameObject.SetActive(false);
		row.gameObject.SetActive(true);
		Assert.True(price.ButtonClaim.gameObject.activeSelf && price.Price.gameObject.activeSelf);
		Assert.False(price.Tick.gameObject.activeSelf);

		var gifts = Listen("GemsGifted");
		// The second Claim pays nothing. GemsPrice is paid once with one gift event, and the row
		// switches to the tick.
		price.Claim();
		price.Claim();
		Assert.Equal(row.GemsPrice, KuroGame.hintCount);
		Assert.Equal(row.GemsPrice, ((KurosPurchaseEvent)Assert.Single(gifts)).count);
		Assert.True(price.Tick.gameObject.activeSelf);
		Assert.False(price.ButtonClaim.gameObject.activeSelf);
	}

	[Fact]
	public void FirstRemoteSettingsStaysTheInstanceAcrossSceneLoads() {
		RemoteSettingsController first = Find<RemoteSettingsController>();
		GameObject level = Find<UndoLongPress>().gameObject;
		// A second controller leaves Instance on the first. LoadScene keeps the first object but
		// drops level objects such as the undo button.
		new GameObject("Second").AddComponent<RemoteSettingsController>();
		Assert.Same(first, RemoteSettingsController.Instance);

		Engine.LoadScene();
		Assert.Contains(first.gameObject, Engine.Objects);
		Assert.DoesNotContain(level, Engine.Objects);

		// The public settings write through to the underscore fields.
		first.REMOTE_SETTING_FORCED_PROFILE = 2;
		first.REMOTE_SETTING_OFFER_ALL_LEVELS = true;
		Assert.Equal(2, first._REMOTE_SETTING_FORCED_PROFILE);
		Assert.True(first._REMOTE_SETTING_OFFER_ALL_LEVELS);
	}

	[Fact]
	public void HoldingUndoTakesBackEveryMoveOncePerPress() {
		UndoLongPress undo = Find<UndoLongPress>();
		KuroGame game = KuroGame.Instance;
		// These are three moves: (0,0) to 5, then 6, then (1,2) to 3.
		game.SetCell(0, 0, 5);
		game.SetCell(0, 0, 6);
		game.SetCell(1, 2, 3);

		// Two half-second presses, ended by pointer up and then pointer exit, leave (0,0) at 6.
		// Short holds remove at most the last move, and nothing continues after exit.
		undo.OnPointerDown(null);
		Engine.RunFrames(0.5f);
		undo.OnPointerUp(null);
		undo.OnPointerDown(null);
		Engine.RunFrames(0.5f);
		undo.OnPointerExit(null);
		Engine.RunFrames(1);
		Assert.Equal(6, game.board[0, 0]);

		// A 1.5 second hold undoes every move, back to 0 in both cells.
		undo.OnPointerDown(null);
		Engine.RunFrames(1.5f);
		Assert.Equal(0, game.board[0, 0]);
		Assert.Equal(0, game.board[1, 2]);
		// A move made after the hold stays, since undo needs a new press.
		game.SetCell(0, 0, 4);
		Engine.RunFrames(1.5f);
		Assert.Equal(4, game.board[0, 0]);
	}

	[Fact]
	public void ProgressBarShowsTheWorldsSavedLevelUnlessForced() {
		WorldProgressBar bar = Find<WorldProgressBar>();
		// Zone 1 with no saved level hides the bar.
		UsageManager.Instance.CurrentZone = 1;
		bar.UpdateBar();
		Assert.False(bar.Offset.gameObject.activeSelf);

		// With 15 saved, the text reads 15/30 and the fill is 15 / 30 = 0.5. Both colours come
		// from index 1, the current zone.
		PlayerPrefs.SetInt("LAST_LEVEL_COMPLETE_1", 15);
		bar.UpdateBar();
		Assert.True(bar.Offset.gameObject.activeSelf);
		Assert.Equal("15/30", bar.Number.text);
		Assert.Equal(0.5f, bar.Fill.fillAmount, 3);
		Assert.Equal(bar.FillColors[1], bar.Fill.color);
		Assert.Equal(bar.BgColors[1], bar.BarBg.color);

		// Passing true hides the bar even with a saved level.
		bar.UpdateBar(true);
		Assert.False(bar.Offset.gameObject.activeSelf);
	}
}
