/*
 * Shows a popup asking for Android storage permission before a photo is shared. OpenPopup picks
 * its text and button label depending on whether the user has already refused permission for good.
 * The allow button then either requests the permission or opens the app's settings page, and both
 * answers close the popup. A granted request starts the share after a one-second delay. The isOpen
 * flag stops the popup from being shown or hidden twice, and each step sends an analytics event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using PartaGames.Android;
using UnityEngine.Analytics;

public class GooglePermissionPopup : MonoBehaviour {
    public Text TextPermissionAsk;
    public Image PermissionAskPhotoShare;
    public Button AllowButton;
    public Text AllowButtonText;

    /// <summary>
    /// Set only by OpenPopup and cleared only by ClosePopup, so repeated calls do nothing and the
    /// closed event fires once per opening.
    /// </summary>
    bool isOpen;


    public void OpenPopup() {
        if (!isOpen) {
            if (DontAskAgainWasClicked()) {
                TextPermissionAsk.text = TranslationManager.Instance.Translate("Change permission in your device's app settings") + ". " + TranslationManager.Instance.Translate("Allow Storage permission to share your photos");
                AllowButtonText.text = TranslationManager.Instance.Translate("Settings");
            }
            else {
                TextPermissionAsk.text = TranslationManager.Instance.Translate("Allow Storage permission to share your photos");
                AllowButtonText.text = TranslationManager.Instance.Translate("Yes!");
            }

            MainSoundFX.Instance.PlayEffect(SoundManagerMulti.Instance.Sfx_PopupShow, 1);
            GetComponent<Animator>().SetTrigger("show");
            isOpen = true;

            StartCoroutine(ControllerManager.SetSelection(0.5f, AllowButton.gameObject));

            Analytics.CustomEvent("googlePermissionPresented", new Dictionary<string, object>());
        }
    }

    public void AllowPermission() {
        // Once the system will no longer show the request dialog, asking again would do nothing,
        // so the user is sent to settings instead.
        if (DontAskAgainWasClicked()) {
            OpenSettings();
            Analytics.CustomEvent("googlePermission_SETTINGS", new Dictionary<string, object>());
        }
        else {
            // Written before the request so DontAskAgainWasClicked can later tell a never-asked
            // state from a lasting refusal.
            PlayerPrefs.SetInt("GOOGLE_PERMISSION_REQUESTED", 1);
            PermissionGranterUnity.GrantPermission("android.permission.WRITE_EXTERNAL_STORAGE", PermissionGrantedCallback);
        }

        // Closes at once in both branches, because the permission answer arrives later through
        // PermissionGrantedCallback.
        ClosePopup();
    }

    /// <summary>
    /// Callback passed to GrantPermission; only a grant starts sharing, while a refusal is just
    /// logged.
    /// </summary>
    public void PermissionGrantedCallback(string permission, bool isGranted) {
        if (isGranted) {
            Debug.Log("PERMISSION GRANTED");
            StartCoroutine(BeginShareProcess());

            Analytics.CustomEvent("googlePermission_ALLOWED", new Dictionary<string, object>());
        }
        else {
            Debug.Log("PERMISSION NOT GRANTED");
            Analytics.CustomEvent("googlePermission_CANCELLED", new Dictionary<string, object>());
        }
    }

    IEnumerator BeginShareProcess() {
        yield return new WaitForSeconds(1);
        ShareService.Instance.ActualShare();
    }

    public void NoThanks() {
        ClosePopup();

        Analytics.CustomEvent("googlePermission_CANCELLED", new Dictionary<string, object>());
    }

    void ClosePopup() {
        if (isOpen) {
            isOpen = false;
            GetComponent<Animator>().SetTrigger("hide");

            EventManager.TriggerEvent("GooglePermissionPopupClosed", new GameEventArg());
        }
    }

    private bool DontAskAgainWasClicked() {
        // Android also returns false here before the permission was ever requested, so only a
        // request made before counts as a lasting refusal.
        return PlayerPrefs.HasKey("GOOGLE_PERMISSION_REQUESTED") && !AndroidPermissionManager.ShouldShowRequestPermissionRationale(AndroidPermission.WRITE_EXTERNAL_STORAGE);
    }

    /// <summary>
    /// Builds an intent for this app's details page in system settings, using the package name of
    /// the current Unity activity; any Java-side exception is logged rather than rethrown.
    /// </summary>
    public void OpenSettings() {
		try {
			using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			using (AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				var packageName = currentActivity.Call<string>("getPackageName");

				using (var uriClass = new AndroidJavaClass("android.net.Uri"))
				using (var uri = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
				using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uri)) {
					intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
					// 0x10000000 is FLAG_ACTIVITY_NEW_TASK, so settings opens as its own task.
					intent.Call<AndroidJavaObject>("setFlags", 0x10000000);
					currentActivity.Call("startActivity", intent);
				}
			}
        }
        catch (Exception e) {
            Debug.LogException(e);
        }
    }


}
