// Stand-in for the push notification service: the registration is printed.
using UnityEngine;

public static class OneSignal {
	public static void RegisterForPushNotifications() {
		Debug.Log("OneSignal: registered for push notifications");
	}
}
