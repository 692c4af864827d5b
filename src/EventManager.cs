/*
 * Keeps one delegate chain per event name in the Instance that Awake sets, so all three static
 * methods need Awake to have run first. TriggerEvent calls a name's listeners in the order they
 * were added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Named game events: scripts listen by name and any script can fire one to all its listeners.
/// </summary>
public class EventManager : MonoBehaviour {

	public static EventManager Instance;

	Dictionary<string, UnityAction<GameEventArg>> eventDictionary = new Dictionary<string, UnityAction<GameEventArg>>();

	void Awake () {
		Instance = this;
	}

	public static void StartListening (string eventName, UnityAction<GameEventArg> listener) {
		UnityAction<GameEventArg> thisEvent;
		Instance.eventDictionary.TryGetValue (eventName, out thisEvent);
		// Combining with a missing entry gives just the listener; adding the same listener twice
		// makes it run twice.
		Instance.eventDictionary [eventName] = thisEvent + listener;
	}

	public static void StopListening (string eventName, UnityAction<GameEventArg> listener) {
		UnityAction<GameEventArg> thisEvent;
		if (Instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
			Instance.eventDictionary [eventName] = thisEvent - listener;
		}
	}

	public static void TriggerEvent (string eventName, GameEventArg arg) {
		UnityAction<GameEventArg> thisEvent;
		// Removing the last listener leaves a null entry, which this check skips.
		if (Instance.eventDictionary.TryGetValue (eventName, out thisEvent) && thisEvent != null) {
			thisEvent (arg);
		}
	}
}
