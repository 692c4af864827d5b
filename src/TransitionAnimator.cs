using UnityEngine;

public class TransitionAnimator : MonoBehaviour {

	// Set by the transition while it closes over the screen.
	public bool IsClosing = false;
}
