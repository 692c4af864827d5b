/*
 * Shows a timed offer of 2 or 3 gems for watching a rewarded video, scheduled at most once per
 * level. Start decides eligibility from the zone, the level parity and the time since the last
 * offer. Update waits for a quiet board and then launches OfferTiming, which retries every second
 * until no lock is held and a video is ready. OfferClicked starts the ad, and the shared video
 * events grant the gems and hide the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class VideoLimitedOffer : MonoBehaviour
{
    public const float TIME_OFFER_WAIT = 10.0f;
    public const float TIME_OFFER_MIN_DISTANCE = 120.0f;

    public Text textOffer;
    public Transform loaderContent;
    public Transform mainContent;
    public Image timeOfferClock;

    public Color GreenState;
    public Color YellowState;
    public Color RedState;

    private float timerOffer;
    public bool IsShowing;

    /// <summary>
    /// Start sets this flag, and it is cleared once OfferTiming is launched, so the offer is
    /// scheduled at most once.
    /// </summary>
    private bool shouldBeEnabledThisLevel = false;

    /// <summary>
    /// This separates videos started by this offer from other videos, because the completion events
    /// arrive through the shared EventManager.
    /// </summary>
    private bool isWatchingVideoForOffer;
    private int amountToGift;

    private void OnEnable()
    {
        EventManager.StartListening("VideoCompleted", VideoCompletedHandler);
        EventManager.StartListening("VideoFailed", VideoFailedHandler);
    }

    private void OnDisable()
    {
        EventManager.StopListening("VideoCompleted", VideoCompletedHandler);
        EventManager.StopListening("VideoFailed", VideoFailedHandler);
    }

    void Start()
    {
        // 1 Init if allowed by zone OR if Zone 1 - Level > 6

        if ((UsageManager.Instance.CurrentZone != 0) ||
            (UsageManager.Instance.CurrentZone == 0 && UsageManager.Instance.CurrentLevelNumber > 6))
        {
            // 2 Odd level and enough time since the last offer?

            if (UsageManager.Instance.CurrentLevelNumber % 2 != 0
                && UsageManager.Instance.RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME >= TIME_OFFER_MIN_DISTANCE)
            {
                // For example, zone 0, level 7 and 120 seconds since the last offer qualifies.
                // Level 8 never qualifies because even levels are skipped.
                shouldBeEnabledThisLevel = true;
            }
        }
    }

    void Update()
    {
        if (shouldBeEnabledThisLevel)
        {
            // Has Time to Show? 5 seconds after level init AND 3 secs after the board last changed

            if (KuroGame.Instance.timeElapsed > 5.0f
                && KuroGame.Instance.timeElapsedSinceBoardChanged >= 3.0f)
            {
                // With zero delay the checks run immediately, and a blocked attempt reschedules
                // itself one second later.
                StartCoroutine(OfferTiming(0.0f));
                shouldBeEnabledThisLevel = false;
            }
        }

        if (IsShowing)
        {
            // 1 Drop if solved
            if (KuroGame.Instance.puzzleSolved)
            {
                Hide();
            }
            else
            {
                // 2 Update Timer
                timerOffer += Time.deltaTime;

                // 3 Update UI Timer
                timeOfferClock.fillAmount = timerOffer / TIME_OFFER_WAIT;

                // The colour stages follow the fraction elapsed: green until 0.4, yellow above
                // that, red above 0.7. For example, 7.5 of 10 seconds gives 0.75, which is red.
                if (timeOfferClock.fillAmount > 0.7)
                    timeOfferClock.color = RedState;
                else if (timeOfferClock.fillAmount > 0.4)
                    timeOfferClock.color = YellowState;

                // 4 End?
                if (timerOffer >= TIME_OFFER_WAIT)
                {
                    Hide();
                }
            }
        }
    }

    void VideoCompletedHandler(GameEventArg ev)
    {
        if (isWatchingVideoForOffer)
        {
            // The gift is added to KuroGame.hintCount and announced as GemsGifted with the same
            // amount.
            KuroGame.hintCount += amountToGift;

            KurosPurchaseEvent eventDetails = new KurosPurchaseEvent()
            {
                isLevel = false,
                count = amountToGift
            };

            EventManager.TriggerEvent("GemsGifted", eventDetails);

            // Notify only if it was for this offer
            isWatchingVideoForOffer = false;

            Hide();
        }
    }

    void VideoFailedHandler(GameEventArg ev)
    {
        isWatchingVideoForOffer = false;
        Hide();
    }

    public void ShowOffer(int amount)
    {
        if (!IsShowing)
        {
            // Init Offer Box
            string textOfferFormat = TranslationManager.Instance.Translate("5 Gems");
            // The translated text is expected to contain the digit 5, which is replaced by the
            // actual amount, such as 3.
            textOffer.text = textOfferFormat.Replace("5", amount.ToString());
            timeOfferClock.color = GreenState;

            // Notify Presented
            GetComponent<Animator>().SetTrigger("show");

            // Resetting the timer restarts the clock from empty. Update advances it only while
            // IsShowing is true.
            timerOffer = 0.0f;
            IsShowing = true;

            // Notify
            Analytics.CustomEvent("videoOfferPresented", new Dictionary<string, object>()
            {
                { "gemsOffered", amountToGift }
            });

        }
    }

    public void OfferClicked()
    {
        // While the shared button lock is held, the click has no effect.
        if (CoreServices.Instance.CheckButtonLockLocked())
        {
            return;
        }

        mainContent.gameObject.SetActive(false);
        loaderContent.gameObject.SetActive(true);

        // 1 Player accepted offer
        isWatchingVideoForOffer = true;

        AdsManager.Instance.ShowRewardedAd("Video Offer");
        // Start compares this value with TIME_OFFER_MIN_DISTANCE, so resetting it blocks offers
        // while it stays below 120.
        UsageManager.Instance.RUNTIME_OFFER_VIDEO_GEMS_ELAPSED_TIME = 0.0f;

        // Notify
        Analytics.CustomEvent("videoOfferAccepted", new Dictionary<string, object>()
        {
            { "gemsOffered", amountToGift }
        });
    }

    void Hide()
    {
        // 1 If is showing
        if (IsShowing)
        {
            // The IsShowing guard makes the hide trigger fire once, even when the solve, timeout
            // and video events overlap.
            IsShowing = false;

            GetComponent<Animator>().SetTrigger("hide");
        }
    }

    IEnumerator OfferTiming(float delay)
    {
        // a.1 Wait Timer
        yield return new WaitForSeconds(delay);

        // 1 Avoid if window showed is busy
        if (TransitionManager.Instance.CatalejoAnimator.IsClosing || TransitionManager.Instance.SpaceLoaderAnimator.IsClosing || KuroGame.Instance.puzzleSolved)
        {
            // Ignore
        }
        else
        {
            // a.2 Try Window Lock and request video availability
            if (CoreServices.Instance.PopupLock || CoreServices.Instance.TransitionLock || !AdsManager.Instance.IsRewardedVideoReady())
            {
                // Try again, no windows showed for now
                StartCoroutine(OfferTiming(1.0f));
            }
            else
            {
                // a.2 Produce offer
                // 91% on 2
                // 9% on 3
                int offer = 2;
                // The integer Range gives values from 0 to 99. Only the nine values from 91 to 99
                // give 3, so 91% of offers are 2.
                int probX = UnityEngine.Random.Range(0, 100);
                if (probX > 90)
                    offer = 3;

                // The amount is stored before ShowOffer so the analytics events and
                // VideoCompletedHandler use this value.
                amountToGift = offer;

                ShowOffer(offer);
            }
        }
    }
}
