/*
 * Declares the device services the game reaches through one object: one- or two-button native
 * alerts, the app store, detecting and opening other apps, excluding a file from iCloud backup,
 * the on-screen keyboard, screenshots and sharing. Only DetectApp and
 * ExcludeFilePathFromICloudBackup answer directly. Other results come back later through callbacks
 * or the string-taking OnAlertDismissed and OnAppStoreClose members.
 */
using UnityEngine;

/// <summary>
/// Device services: alerts, the app store, other apps, the keyboard, screenshots and sharing.
/// </summary>
public interface IOGNativeHelper
{
	bool LogEnabled { get; set; }

	void Init();

	void ShowAlert(string title, string message, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);
	void ShowAlert(string title, string message, string negativeButtonTitle, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);
	void OnAlertDismissed(string buttonStr);

	void OpenDeviceAppStore(string appleAppId, string androidPackageName);
	void OnAppStoreClose(string message);
	void _OnApplicationPause(bool pauseStatus);

	bool DetectApp(string iOSDeepLink, string androidPackageName);
	void OpenApp(string iOSDeepLink, string androidPackageName);
	bool ExcludeFilePathFromICloudBackup(string filePath);

	/// <summary>
	/// Only the starting text and the done callback are required. The defaults give a plain,
	/// single-line keyboard with autocorrection on, visible text and an empty placeholder.
	/// </summary>
	void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "");

	void TakeScreenshot();
	void ShareWithLastScreenshot(string message, string link);
	void TakeScreenshotAndShare(string message, string link);
	void ShareCustomImage(string message, string link, string imageFilePath);

	void _RegisterBackdoor();
}
