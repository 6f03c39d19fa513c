using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cross-promotion: a full-screen offer for another app, paced by OGCrossSellShowTimingString.
/// Off unless OGKey.EnableOGCrossSell. The promoted apps come from the cross-sell server's config,
/// which this build does not download (there is no such server here), so the list stays empty and
/// nothing shows.
/// </summary>
public class OGCrossSell : Singleton<OGCrossSell>, IOGCrossSell
{
	public delegate void OnAdPopupDelegate();
	public delegate void OnCrossButtonClickedDelegate();
	public delegate void OnTickButtonClickedDelegate();
	public delegate void OnAppInstalledDelegate(List<CsApp> newInstalledCsApps);

	private bool m_isInit = false;
	private bool m_isFullAdDisabled = false;
	private List<CsApp> m_csApps = new List<CsApp>();

	public bool LogEnabled { get; set; }

	public OnAdPopupDelegate onAdPopupDelegate { get; set; }
	public OnCrossButtonClickedDelegate onCrossButtonClickedDelegate { get; set; }
	public OnTickButtonClickedDelegate onTickButtonClickedDelegate { get; set; }
	public OnAppInstalledDelegate onAppInstalledDelegate { get; set; }

	public void Init(string sku, string serverHost, string environment, int downloadConfigOnlyAfterXHours)
	{
		if (!OGKey.EnableOGCrossSell)
		{
			if (LogEnabled)
			{
				Debug.Log("[OGCrossSell] Disabled by OGKey.EnableOGCrossSell");
			}
			return;
		}

		m_isInit = true;

		if (LogEnabled)
		{
			Debug.LogFormat("[OGCrossSell] Init {0} ({1}) on {2}: no config server in this build", sku, environment, serverHost);
		}
	}

	public bool ShowFullAdIfConditionsOk()
	{
		if (!m_isInit || m_isFullAdDisabled)
		{
			return false;
		}

		CsApp csApp = m_csApps.Find(app => app.status == CsAppStatus.ReadyToServe);

		if (csApp == null)
		{
			return false;
		}

		// Button 0 is the cross (close), button 1 the tick (go to the store).
		OG.NativeHelper.ShowAlert(csApp.appName, "Try " + csApp.appName + " for FREE!", "X", "Get it", (int buttonIndex) =>
		{
			if (buttonIndex == 1)
			{
				OG.NativeHelper.OpenDeviceAppStore(string.Empty, csApp.androidPackageName);

				if (onTickButtonClickedDelegate != null)
				{
					onTickButtonClickedDelegate();
				}
			}
			else if (onCrossButtonClickedDelegate != null)
			{
				onCrossButtonClickedDelegate();
			}
		});

		if (onAdPopupDelegate != null)
		{
			onAdPopupDelegate();
		}

		return true;
	}

	public bool ShowFullAdIfConditionsAndTimingOk()
	{
		if (!m_isInit || !OGUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGCrossSellShowTimingString, "OGCrossSellShowTimingId"))
		{
			return false;
		}

		bool isShown = ShowFullAdIfConditionsOk();

		if (isShown)
		{
			OGUtil.SetTimeInSecondsReached("OGCrossSellShowTimingId");
		}

		return isShown;
	}

	public void DisableFullAd()
	{
		m_isFullAdDisabled = true;
	}

	/// <summary>
	/// On resume, promoted apps that are now installed are reported once.
	/// </summary>
	public void _OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus || !m_isInit)
		{
			return;
		}

		List<CsApp> newInstalledCsApps = m_csApps.FindAll(app => app.status != CsAppStatus.Installed && OG.NativeHelper.DetectApp(app.iOSDeepLink, app.androidPackageName));

		if (newInstalledCsApps.Count == 0)
		{
			return;
		}

		newInstalledCsApps.ForEach(app => app.status = CsAppStatus.Installed);

		if (onAppInstalledDelegate != null)
		{
			onAppInstalledDelegate(newInstalledCsApps);
		}
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGCrossSell ]");

		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			LogEnabled = !LogEnabled;
			OGUtil.SendStatusToBackdoor("CrossSell Log Enabled = " + LogEnabled);
		});

		OG.Backdoor.AddButton("Show Full Ad", () =>
		{
			OGUtil.SendStatusToBackdoor("CrossSell Full Ad Shown = " + ShowFullAdIfConditionsOk());
		});
	}
}
