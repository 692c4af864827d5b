// Stand-in for the ad network: the host says whether a rewarded video is loaded, and showing one reports how it ended.
using UnityEngine;

public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;

	public bool RewardedVideoReady = false;

	void Awake() {
		Instance = this;
	}

	public bool IsRewardedVideoReady() {
		return RewardedVideoReady;
	}

	/// <summary>A ready video plays to its end; without one the ad fails.</summary>
	public void ShowRewardedAd(string placement) {
		Debug.Log("Ads: rewarded video for " + placement);
		EventManager.TriggerEvent(RewardedVideoReady ? "VideoCompleted" : "VideoFailed", new GameEventArg());
	}
}
