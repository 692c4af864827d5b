/*
 * Tests the timed video offer, which rewards gems for watching a video. Level sets the zone, the
 * level number, the seconds since the last offer and video readiness, then runs one frame. The
 * offer is expected to show only on qualifying odd levels, with 120 seconds elapsed and the board
 * left untouched for a while. It also waits on the popup and transition locks and on a ready
 * video. It pays after the click and hides on timeout, on a solved puzzle or on a failed video.
 */
using UnityEngine;
using Xunit;

public class VideoOfferTests : SceneTest {
	VideoLimitedOffer offer => Find<VideoLimitedOffer>();

	/// <summary>The level that the offer starts in, and a first frame.</summary>
	static void Level(int zone, int level, float secondsSinceLastOffer, bool videoReady = true) {
		UsageManager.Instance.CurrentZone = zone;
		UsageManager.Instance.CurrentLevelNumber = level;
		UsageManager.Instance.RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME = secondsSinceLastOffer;
		AdsManager.Instance.RewardedVideoReady = videoReady;
		Engine.RunFrames(0.1f);
	}

	[Fact]
	public void OfferShowsOnAQuietBoardAndPaysItsGemsAfterTheVideo() {
		Level(0, 7, 120);
		Engine.RunFrames(4);
		// A move resets the quiet wait: the offer is still hidden 2.5 seconds later and shown
		// within the next second.
		KuroGame.Instance.SetCell(0, 0, 1);
		Engine.RunFrames(2.5f);
		Assert.False(offer.IsShowing);
		Engine.RunFrames(1);
		Assert.True(offer.IsShowing);
		Assert.Matches("^[23] Gems$", offer.textOffer.text);
		Assert.Equal("show", offer.GetComponent<Animator>().LastTrigger);

		var gifts = Listen("GemsGifted");
		// The click pays exactly the amount shown in the text, hides the offer, shows the loader
		// and resets the elapsed time to 0.
		offer.OfferClicked();
		int offered = ((KurosPurchaseEvent)Assert.Single(gifts)).count;
		Assert.Equal(offer.textOffer.text, offered + " Gems");
		Assert.Equal(offered, KuroGame.hintCount);
		Assert.False(offer.IsShowing);
		Assert.True(offer.loaderContent.gameObject.activeSelf);
		Assert.Equal(0, UsageManager.Instance.RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME);
	}

	[Theory]
	[InlineData(1, 4, 120)]
	[InlineData(0, 5, 120)]
	[InlineData(1, 3, 119)]
	public void OfferIsNotArmedOnEvenOrEarlyLevelsOrTooSoon(int zone, int level, float secondsSinceLastOffer) {
		Level(zone, level, secondsSinceLastOffer);
		Engine.RunFrames(8);
		Assert.False(offer.IsShowing);
	}

	[Fact]
	public void OfferWaitsWhileAPopupATransitionOrAMissingVideoBlocksIt() {
		// A missing video, the popup lock and the transition lock each keep the offer hidden. Once
		// all three clear, it shows within 1.1 seconds.
		Level(1, 3, 120, false);
		Engine.RunFrames(6);
		Assert.False(offer.IsShowing);
		AdsManager.Instance.RewardedVideoReady = true;
		CoreServices.Instance.PopupLock = true;
		Engine.RunFrames(2);
		Assert.False(offer.IsShowing);
		CoreServices.Instance.PopupLock = false;
		CoreServices.Instance.TransitionLock = true;
		Engine.RunFrames(2);
		Assert.False(offer.IsShowing);
		CoreServices.Instance.TransitionLock = false;
		Engine.RunFrames(1.1f);
		Assert.True(offer.IsShowing);
	}

	[Fact]
	public void OfferClockTurnsYellowThenRedAndTheOfferEndsAfterTenSeconds() {
		Level(1, 3, 120);
		// The clock is green 5.2 seconds in, yellow 4.5 seconds later and red 3 seconds after
		// that. By 3 more seconds the offer has hidden with the hide trigger.
		Engine.RunFrames(5.2f);
		Assert.Equal(offer.GreenState, offer.timeOfferClock.color);
		Engine.RunFrames(4.5f);
		Assert.Equal(offer.YellowState, offer.timeOfferClock.color);
		Engine.RunFrames(3);
		Assert.Equal(offer.RedState, offer.timeOfferClock.color);
		Assert.True(offer.IsShowing);
		Engine.RunFrames(3);
		Assert.False(offer.IsShowing);
		Assert.Equal("hide", offer.GetComponent<Animator>().LastTrigger);
	}

	[Fact]
	public void SolvedPuzzleOrFailedVideoHidesTheOfferWithoutGems() {
		Level(1, 3, 120);
		Engine.RunFrames(5.2f);
		// A solved puzzle hides the offer within a frame.
		KuroGame.Instance.puzzleSolved = true;
		Engine.RunFrames(0.1f);
		Assert.False(offer.IsShowing);

		KuroGame.Instance.puzzleSolved = false;
		offer.ShowOffer(2);
		AdsManager.Instance.RewardedVideoReady = false;
		// Clicking without a ready video hides the offer and pays no gems.
		offer.OfferClicked();
		Assert.False(offer.IsShowing);
		Assert.Equal(0, KuroGame.hintCount);

		offer.ShowOffer(2);
		// VideoFailed is ignored while the object is inactive and hides the offer once it is
		// active again.
		offer.gameObject.SetActive(false);
		EventManager.TriggerEvent("VideoFailed", new GameEventArg());
		Assert.True(offer.IsShowing);
		offer.gameObject.SetActive(true);
		EventManager.TriggerEvent("VideoFailed", new GameEventArg());
		Assert.False(offer.IsShowing);
	}
}
