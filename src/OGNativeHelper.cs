/*
 * Wraps an Android Java helper object to show native alerts, detect and launch other apps, open
 * store pages, share images and read touch-keyboard input, and it also saves screenshots to a
 * file. Init must run first on a device, because most calls go through m_jo; in the editor those
 * calls are skipped. Alert, store and keyboard results come back through delegates kept on the
 * singleton, so it holds only one alert callback and one keyboard callback at a time. Screenshot
 * and share requests run as chained coroutines that wait for the end of the frame before they read
 * the screen or call the Java side.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Collections;
using System;
using System.IO;

public class OGNativeHelper : Singleton<OGNativeHelper>, IOGNativeHelper
{
	/// <summary>
	/// Turns the diagnostic logs on or off; the code below reads it through OG.NativeHelper.
	/// </summary>
	public bool LogEnabled { get; set; }

	/// <summary>
	/// Holds only the latest alert's callback, so a second ShowAlert before the first alert is
	/// dismissed replaces it.
	/// </summary>
	private OnAlertDismissedDelegate onAlertDismissedDelegate;

	/// <summary>
	/// Set only when the store is opened on a device, so OnAppStoreClose fires its delegate at most
	/// once per opening and ignores other resumes.
	/// </summary>
	private bool isAppStoreOpened;
	public OnAppStoreCloseDelegate onAppStoreCloseDelegate;

	public void Init()
	{
		if (Application.isEditor)
			return;

		// Every native call in this class goes through this object, so Init must run before them
		// on a device; in the editor it stays unset and those calls are skipped.
		m_jo = new AndroidJavaObject("com.rentelor.OGNativeHelper");
	}

	public void ShowAlert(string title, string message, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
	{
		// Passes an empty negative title instead of a second button label.
		ShowAlert(title, message, string.Empty, positiveButtonTitle, onAlertDismissedDelegate);
	}

	public void ShowAlert(string title, string message, string negativeButtonTitle, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
	{
		// Stored even in the editor, where no alert is shown, so there the callback fires only if
		// OnAlertDismissed is called directly.
		this.onAlertDismissedDelegate = onAlertDismissedDelegate;

		if (Application.isEditor == false)
		{
			m_jo.Call("ShowAlert", title, message, negativeButtonTitle, positiveButtonTitle);
		}
	}

	public void OnAlertDismissed(string buttonStr)
	{
		if (onAlertDismissedDelegate != null)
		{
			int buttonIndex = 0;
			// Text that is not a whole number, such as "", is dropped and the delegate is never
			// called; "1" becomes index 1.
			if (Int32.TryParse(buttonStr, out buttonIndex))
			{
				StartCoroutine(PerformAlertDismissedCallBack(buttonIndex));
			}
		}
	}

	IEnumerator PerformAlertDismissedCallBack(int buttonIndex)
	{
		// The field is read after this wait, so the call goes to whatever delegate is stored at
		// that moment, for example one set by a ShowAlert made in between.
		yield return new WaitForEndOfFrame();

		onAlertDismissedDelegate(buttonIndex);
	}

	/// <summary>
	/// Only androidPackageName is used and appleAppId is ignored; on a device the market: scheme
	/// opens and the close flag is armed, while the editor opens the Play Store web page.
	/// </summary>
	public void OpenDeviceAppStore(string appleAppId, string androidPackageName)
	{
		if (Application.isEditor == false)
		{
			isAppStoreOpened = true;

			Application.OpenURL("market://details?id=" + androidPackageName);
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidPackageName);
		}
	}

	public void OnAppStoreClose(string message)
	{
		// This check makes the delegate fire at most once for each OpenDeviceAppStore call on a
		// device.
		if (isAppStoreOpened)
		{
			if (OG.NativeHelper.LogEnabled == true) Debug.Log("<<<<< [CALLBACK] OGNativeAppStore.OnInAppAppStoreClosed() called received");

			isAppStoreOpened = false;

			if (onAppStoreCloseDelegate != null)
			{
				onAppStoreCloseDelegate();
			}
		}
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		if (Application.isEditor == true)
			return;

		if (pauseStatus == false)
		{
			// Every return from pause counts as the store closing; the flag in OnAppStoreClose
			// keeps it from firing when the store was never opened.
			OnAppStoreClose(null);
		}
	}

	/// <summary>
	/// Detect whether the device has installed an App. Provide iOSDeepLink and androidPackage.
	/// If the App is installed, it will return YES
	/// Note: It doesn't work in Unity Editor.
	/// </summary>
	/// <param name="iOSDeepLink">I os deep link.</param>
	/// <param name="androidPackageName">Android package name.</param>
	public bool DetectApp(string iOSDeepLink, string androidPackageName)
	{
		// In the editor this stays false and is returned as is.
		bool result = false;
		if (Application.isEditor == false)
		{
			// Both names must be non-empty, although only the package name is passed to the Java
			// side.
			if (string.IsNullOrEmpty(iOSDeepLink) || string.IsNullOrEmpty(androidPackageName))
			{
				if (OG.NativeHelper.LogEnabled == true) Debug.Log("[ OGDeepLink ] DetectApp() :: Unable to detect game. iOSDeepLink or androidPackageName is null.");

				return false;
			}
			else
			{
				result = m_jo.Call<bool>("DetectGame", androidPackageName);
			}
		}

		return result;
	}

	/// <summary>
	/// Opens the app. Provide iOSDeepLink and androidPackage.
	/// For example, OpenApp("yourgame", "com.yourgame").
	/// </summary>
	/// <param name="iOSDeepLink">I os deep link.</param>
	/// <param name="androidPackageName">Android package name.</param>
	public void OpenApp(string iOSDeepLink, string androidPackageName)
	{
		if (Application.isEditor == false)
		{
			// Unlike DetectApp, only null is rejected here, so empty strings are passed through to
			// the Java side.
			if (iOSDeepLink == null || androidPackageName == null)
			{
				if (OG.NativeHelper.LogEnabled == true) Debug.Log("[ OGDeepLink ] OpenGame() :: Unable to open game. iOSDeepLink or androidPackageName is null.");

				return;
			}
			m_jo.Call("OpenGame", androidPackageName);
		}
	}

	public bool ExcludeFilePathFromICloudBackup(string filePath)
	{
		// Always returns false; nothing is done with the path.
		return false;
	}

	/// <summary>
	/// Shared with OnOpenKeyboard, and each OpenKeyboard call replaces both this and the keyboard.
	/// </summary>
	private OnKeyboardDoneEvent m_onKeyboardDoneEvent;
	private TouchScreenKeyboard m_keyboard;

	public void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
	{
		m_onKeyboardDoneEvent = onKeyboardDoneEvent;
		m_keyboard = TouchScreenKeyboard.Open(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
		// Started by name so that the StopCoroutine("OnOpenKeyboard") below can find it; a stop by
		// name ends every instance started this way.
		StartCoroutine("OnOpenKeyboard");
	}

	private IEnumerator OnOpenKeyboard()
	{
		// Polls once per frame until the keyboard reports done and ends after m_keyboard is
		// cleared.
		while (m_keyboard != null)
		{
			if (m_keyboard.done == true)
			{
				string text = m_keyboard.text;

				// Both are cleared before the callback runs, so a callback that opens a new keyboard
				// keeps that new one and its callback; yield break skips the StopCoroutine below,
				// which would also stop the new keyboard's polling.
				m_keyboard = null;
				// With no callback stored, the loop still ends on its next check, because
				// m_keyboard is now null.
				if (m_onKeyboardDoneEvent != null)
				{
					OnKeyboardDoneEvent onKeyboardDoneEvent = m_onKeyboardDoneEvent;
					m_onKeyboardDoneEvent = null;
					onKeyboardDoneEvent(text);
					yield break;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		// Reached only when no callback ran.
		StopCoroutine("OnOpenKeyboard");
	}

	public void TakeScreenshot()
	{
		StartCoroutine(TakeScreenshotCoroutine());
	}

	public void ShareWithLastScreenshot(string message, string link)
	{
		StartCoroutine(ShareWithLastScreenshotCoroutine(message, link));
	}

	public void TakeScreenshotAndShare(string message, string link)
	{
		StartCoroutine(TakeScreenshotAndShareCoroutine(message, link));
	}

	public void ShareCustomImage(string message, string link, string imageFilePath)
	{
		// These checks also run for the screenshot paths, after they have written the file.
		if (!File.Exists(imageFilePath))
		{
			if (OG.NativeHelper.LogEnabled)
			{
				Debug.LogError("Image file not found: " + imageFilePath + ", Share Terminated");
			}
			return;
		}

		// A null message stops the share; link is not checked.
		if (message == null)
		{
			if (OG.NativeHelper.LogEnabled)
			{
				Debug.LogError("No message found,  Share Terminated");
			}
			return;
		}

		StartCoroutine(ShareCustomImageCoroutine(message, link, imageFilePath));
	}

	IEnumerator TakeScreenshotCoroutine()
	{
		// ReadPixels needs a rendered frame, so every path into TakeScreenshotImplement first
		// waits for the end of the frame.
		yield return new WaitForEndOfFrame();

		yield return StartCoroutine(TakeScreenshotImplement());
	}

	IEnumerator ShareWithLastScreenshotCoroutine(string message, string link)
	{
		yield return new WaitForEndOfFrame();

		// Reuses an existing screenshot file, which can come from an earlier run because it lives
		// in persistentDataPath.
		if (!System.IO.File.Exists(screenshotFilePath))
		{
			yield return StartCoroutine(TakeScreenshotImplement());
		}

		// ShareCustomImage starts a further coroutine, so the native share happens one more end of
		// frame later.
		ShareCustomImage(message, link, screenshotFilePath);
	}

	IEnumerator TakeScreenshotAndShareCoroutine(string message, string link)
	{
		yield return new WaitForEndOfFrame();

		yield return StartCoroutine(TakeScreenshotImplement());

		ShareCustomImage(message, link, screenshotFilePath);
	}

	IEnumerator ShareCustomImageCoroutine(string message, string link, string imageFilePath)
	{
		yield return new WaitForEndOfFrame();

		yield return StartCoroutine(ShareCustomImageImplement(message, link, imageFilePath));
	}

	/// <summary>
	/// A fixed path, so each screenshot overwrites the one before it.
	/// </summary>
	string screenshotFilePath { get { return Application.persistentDataPath + "/Screenshot.png"; } }

	IEnumerator TakeScreenshotImplement()
	{
		// Create a texture the size of the screen
		Texture2D tex = new Texture2D(Screen.width, Screen.height);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();

		// Save it to a file
		byte[] bytes = tex.EncodeToPNG();
		// The texture is freed as soon as its PNG bytes exist.
		Destroy(tex);
		File.WriteAllBytes(screenshotFilePath, bytes);

		if (Singleton<OGNativeHelper>.Instance.LogEnabled)
		{
			Debug.Log("OGNativeHelper TakeScreenshotImplement screenshotFilePath " + screenshotFilePath);
		}

		// Yields once so callers can wait on it with yield return StartCoroutine.
		yield return null;
	}

	IEnumerator ShareCustomImageImplement(string message, string link, string imageFilePath)
	{
		if (Application.isEditor == false)
		{
			// In the editor nothing is shared, though the coroutine still completes.
			m_jo.Call("ShareCustomImage", message, link, imageFilePath);
		}

		yield return null;
	}

	private AndroidJavaObject m_jo;

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGNativeHelper ]");

		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			OG.NativeHelper.LogEnabled = !OG.NativeHelper.LogEnabled;
			OGUtil.SendStatusToBackdoor("OGNativeHelper Log Enabled = " + OG.NativeHelper.LogEnabled);
		});

		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Show Alert", () =>
		{
			string button1Str = "No, thanks";
			string button2Str = "★Let's do it!★";

			// Demo chain: index 0 maps to the first (negative) title and any other index to the
			// positive one; each nested ShowAlert replaces the stored delegate, and the last
			// passes null so nothing follows it.
			ShowAlert("Title", "This is a sample message ★", "No, thanks", "★Let's do it!★", (int buttonIndex) =>
			{
				string subAlert1button1Str = "No";
				string subAlert1button2Str = "Yes";

				OG.NativeHelper.ShowAlert("Alert Callback 1", string.Format("You tap the [ {0} ] button", buttonIndex == 0 ? button1Str : button2Str), subAlert1button1Str, subAlert1button2Str,
					(int buttonIndex2) =>
					{
						OG.NativeHelper.ShowAlert("Alert Callback 2", string.Format("You tap the [ {0} ] button", buttonIndex2 == 0 ? subAlert1button1Str : subAlert1button2Str), "OK", null);
					});
			});
		});

		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Take Screenshot", () =>
		{
			TakeScreenshot();
			OGUtil.SendStatusToBackdoor("Screenshot Taken");
		});

		OG.Backdoor.AddButton("Share", () =>
		{
			ShareWithLastScreenshot("Think you can do better? Download Toughest Game Ever 2! #Games", "http://link.example/game");
			OGUtil.SendStatusToBackdoor("Shared");
		});

		OG.Backdoor.AddButton("Take Screenshot & Share", () =>
		{
			TakeScreenshotAndShare("Think you can do better? Download Toughest Game Ever 2! #Games", "http://link.example/game");
			OGUtil.SendStatusToBackdoor("Screenshot Taken and Shared");
		});

		OG.Backdoor.AddSpacing();
		// The store, deep link, app detection and keyboard entries are added only on a device.
		if (Application.isEditor == false)
		{
			OG.Backdoor.AddButton("Open Device AppStore", () =>
			{
				// Version "1.0" uses fixed ids, and any other version uses the ids from OGKeyTech.
				if (OGKeyTech.AppVersion == "1.0")
				{
					Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("YOUR_IOS_APP_ID", "com.rentelor.noone");
				}
				else
				{
					Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore(OGKeyTech.IOSAppId, OGKeyTech.BundleId);
				}
			});

			OG.Backdoor.AddButton("Deeplink Test", () =>
			{
				Application.OpenURL("http://www.studio.example/testdeeplink.html?deeplink=" + OGKeyTech.DeepLinkScheme);
			});

			OG.Backdoor.AddButton("Detect App Installed (Tough2)", () =>
			{
				bool isInstalled = Singleton<OGNativeHelper>.Instance.DetectApp("tough2sd", "com.rentelor.noone");

				string messageStr = string.Format("Tough2 installed: [ {0} ]", isInstalled == true ? "Yes" : "No");

				OGUtil.SendStatusToBackdoor(messageStr);
			});

			OG.Backdoor.AddButton("Open App (Tough2)", () =>
			{
				Singleton<OGNativeHelper>.Instance.OpenApp("tough2sd", "com.rentelor.noone");
			});

			OG.Backdoor.AddSpacing();
			OG.Backdoor.AddButton("Show Keyboard", () =>
			{
				// This callback only logs the text that was entered.
				OpenKeyboard("Prefilled Text", (string text) =>
				{
					if (OG.NativeHelper.LogEnabled == true) Debug.LogFormat("<<<<< [CALLBACK] OGNativeHelperSample :: OnKeyboardDone callback received\nText=[{0}]\n\n", text);
				}
				, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty);
			});


			OG.Backdoor.AddSpacing();
		}
	}
}
