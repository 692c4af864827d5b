// Stand-in for Android's permission dialog: the host sets what the device answers.
using System;

namespace PartaGames.Android {

	public enum AndroidPermission { WRITE_EXTERNAL_STORAGE }

	public static class PermissionGranterUnity {
		/// <summary>Whether the player allows the permission in the dialog.</summary>
		public static bool DeviceGrants = false;

		public static void GrantPermission(string permission, Action<string, bool> callback) {
			callback(permission, DeviceGrants);
		}
	}

	public static class AndroidPermissionManager {
		/// <summary>False before the first request and after "don't ask again", as on a device.</summary>
		public static bool ShowRationale = false;

		public static bool ShouldShowRequestPermissionRationale(AndroidPermission permission) {
			return ShowRationale;
		}
	}
}
