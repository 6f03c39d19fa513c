using UnityEngine;

/// <summary>
/// Rate prompt: an "ask" alert, then on yes a "thank" alert and the store page. Off unless
/// OGKey.EnableOGRateUs; capped at maxNumOfFeedbackPrompt prompts per install and paced by the
/// remote timing strings (the in-review ones while the app is in review).
/// </summary>
public class OGRateUs : Singleton<OGRateUs>
{
	public delegate void OnRateUsAlertClosedDelegate(bool isYes, bool isIncent);
	public delegate void OnRateUsAlertShownDelegate();
	public delegate void OnRateUsTutorialClosedDelegate();

	private const string NumOfPromptKey = "OGRateUs_NumOfPrompt";
	private const string ShowTimingId = "OGRateUsShowTimingId";

	private bool m_isInit = false;
	private string m_iosAppId;
	private string m_androidPackageName;
	private int m_maxNumOfFeedbackPrompt;
	// ask title, ask message, thank title, thank message
	private string[] m_textsInReview;
	private string[] m_textsNonIncent;
	private string[] m_textsIncent;

	public bool LogEnabled { get; set; }

	public OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate;
	public OnRateUsAlertShownDelegate onRateUsAlertShownDelegate;
	public OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate;

	public void Init(string sku, string iosAppId, string androidPackageName, string serverHostName, int maxNumOfFeedbackPrompt,
		string askTitleInReview, string askMessageInReview, string thankTitleInReview, string thankMessageInReview,
		string askTitleNonIncent, string askMessageNonIncent, string thankTitleNonIncent, string thankMessageNonIncent,
		string askTitleIncent, string askMessageIncent, string thankTitleIncent, string thankMessageIncent)
	{
		m_iosAppId = iosAppId;
		m_androidPackageName = androidPackageName;
		m_maxNumOfFeedbackPrompt = maxNumOfFeedbackPrompt;
		m_textsInReview = new string[] { askTitleInReview, askMessageInReview, thankTitleInReview, thankMessageInReview };
		m_textsNonIncent = new string[] { askTitleNonIncent, askMessageNonIncent, thankTitleNonIncent, thankMessageNonIncent };
		m_textsIncent = new string[] { askTitleIncent, askMessageIncent, thankTitleIncent, thankMessageIncent };
		m_isInit = OGKey.EnableOGRateUs;

		if (LogEnabled)
		{
			Debug.Log("[OGRateUs] Init, enabled = " + m_isInit);
		}
	}

	/// <summary>
	/// Returns whether the prompt was shown. In review the neutral texts are used and no reward
	/// is offered.
	/// </summary>
	public bool ShowIncentRateUsIfConditionsAndTimingOk()
	{
		if (!m_isInit || PlayerPrefs.GetInt(NumOfPromptKey, 0) >= m_maxNumOfFeedbackPrompt)
		{
			return false;
		}

		bool isInReview = OG.Remote.Config.InReview;
		string timingString = isInReview ? OG.Remote.Config.OGRateUsInReviewShowTimingString : OG.Remote.Config.OGRateUsShowTimingString;

		if (!OGUtil.CheckTimeInSecondsReached(timingString, ShowTimingId))
		{
			return false;
		}

		OGUtil.SetTimeInSecondsReached(ShowTimingId);
		ShowRateUs(isInReview ? m_textsInReview : m_textsIncent, !isInReview);
		return true;
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		// Nothing is pending across a pause: the alerts answer through OGNativeHelper.
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGRateUs ]");

		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			LogEnabled = !LogEnabled;
			OGUtil.SendStatusToBackdoor("RateUs Log Enabled = " + LogEnabled);
		});

		OG.Backdoor.AddButton("Show Incent Rate Us", () =>
		{
			OGUtil.SendStatusToBackdoor("RateUs Shown = " + ShowIncentRateUsIfConditionsAndTimingOk());
		});

		OG.Backdoor.AddButton("Show Rate Us (Non-Incent)", () =>
		{
			ShowRateUs(m_textsNonIncent, false);
		});
	}

	// Private

	private void ShowRateUs(string[] texts, bool isIncent)
	{
		if (!m_isInit)
		{
			return;
		}

		PlayerPrefs.SetInt(NumOfPromptKey, PlayerPrefs.GetInt(NumOfPromptKey, 0) + 1);
		PlayerPrefs.Save();

		// Button 0 is "No", button 1 "Yes".
		OG.NativeHelper.ShowAlert(texts[0], texts[1], "No", "Yes", (int buttonIndex) =>
		{
			bool isYes = buttonIndex == 1;

			if (onRateUsAlertClosedDelegate != null)
			{
				onRateUsAlertClosedDelegate(isYes, isIncent);
			}

			if (isYes)
			{
				// The thank alert tells the player what comes next; closing it opens the store.
				OG.NativeHelper.ShowAlert(texts[2], texts[3], "OK", (int okIndex) =>
				{
					OG.NativeHelper.OpenDeviceAppStore(m_iosAppId, m_androidPackageName);

					if (onRateUsTutorialClosedDelegate != null)
					{
						onRateUsTutorialClosedDelegate();
					}
				});
			}
		});

		if (onRateUsAlertShownDelegate != null)
		{
			onRateUsAlertShownDelegate();
		}
	}
}
