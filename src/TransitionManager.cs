/*
 * Gives access to the two transition animators through Instance once Awake has run.
 */
using UnityEngine;

public class TransitionManager : MonoBehaviour {

	public static TransitionManager Instance;

	public TransitionAnimator CatalejoAnimator;
	public TransitionAnimator SpaceLoaderAnimator;

	void Awake () {
		Instance = this;
	}
}
