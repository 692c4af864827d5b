using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerManager : MonoBehaviour {

	public static ControllerManager Instance;

	public GameObject GameControls;

	void Awake () {
		Instance = this;
	}

	public void Hide () {
		GameControls.SetActive (false);
	}

	/// <summary>
	/// After the delay, makes the object the selected one, so a controller acts on it.
	/// </summary>
	public static IEnumerator SetSelection (float delay, GameObject selected) {
		yield return new WaitForSeconds (delay);
		EventSystem.current.SetSelectedGameObject (selected);
	}
}
