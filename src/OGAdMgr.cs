/*
 * Manages three ad providers (Admob, Chartboost, Unity) that Init creates as child components and
 * then enables from a remote name list, the OGKey feature keys and a saved disable flag. The
 * public Show methods pass through a chain of guards before anything is shown: the tech key, the
 * feature key, the disable flag, the provider state and an OGUtil timing check. Banners and
 * rectangles go only to Admob, while interstitials and videos go to the first provider, in a
 * remote order list, that has one ready. Provider callbacks come in through __AdmobAdDelegate and
 * __UnityDelegate, are packed as JSON and dispatched by AdDelegate, which updates readiness flags,
 * reloads ads and raises the public events. Init must run first, since every provider field is
 * null until then.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using OGAdMgr_MiniJSON;
using RALNEDEX = OG;

// <summary>
// OGAdMgr
// </summary>
public class OGAdMgr : Singleton<OGAdMgr>, IOGAdMgr
{
	// Vars - 專案

	private List<OGAdBase> m_adList;
	/// <summary>
	/// Stays null until Init runs on a device with OGKey.EnableTech set. Init returns early in the
	/// editor, so there the null checks below take their early returns.
	/// </summary>
	private OGAdAdmob m_admob;
	private OGAdChartboost m_chartboost;
	private OGAdUnity m_unity;

	// Vars - Banner

	private AdPosition m_bannerAdPosition = AdPosition.Bottom;
	/// <summary>
	/// Set only when ShowBannerIfConditionsAndTimingOk reaches ShowBanner, and cleared by
	/// HideBanner. The backdoor's unconditional show buttons leave it unchanged.
	/// </summary>
	private bool m_isShowingBanner = false;
	/// <summary>
	/// MinValue means no refresh has happened yet, so the first RefreshBannerIfLongerThan passes
	/// its age check for any interval.
	/// </summary>
	private DateTime m_lastRefreshBannerDT = DateTime.MinValue;
	/// <summary>
	/// True while AutoRefreshBannerCoroutine is looping. While it is set, RefreshBannerIfLongerThan
	/// ignores calls that do not pass isAutoRefresh.
	/// </summary>
	private bool m_enableAutoRefreshBanner = false;

	// Vars - Rectangle

	private AdPosition m_rectangleAdPosition = AdPosition.Bottom;
	/// <summary>
	/// Rectangle counterparts of the banner fields above, used in the same way by the rectangle
	/// show, hide and refresh methods.
	/// </summary>
	private bool m_isShowingRectangle = false;
	private DateTime m_lastRefreshRectangleDT = DateTime.MinValue;
	private bool m_enableAutoRefreshRectangle = false;

	// Vars - 其他

	private OGAdMgrDb m_db = null;

	// Properties - 其他

	public bool LogEnabled { get; set; }

	public bool IsShowingBannerAd
	{
		get
		{
			return m_isShowingBanner;
		}
	}

	public bool IsShowingRectangle
	{
		get
		{
			return m_isShowingRectangle;
		}
	}

	// <summary>
	// Init
	// </summary>
	public void Init(string remoteEnableString, AdPosition bannerAdPosition, AdPosition rectangleAdPosition)
	{
		// Both early returns leave all three provider fields null, and the later null checks treat
		// that as having no ads.
		if (!OGKey.EnableTech)
		{
			return;
		}

		if (Application.isEditor)
		{
			return;
		}

		// The positions are stored before the CreateAd calls because CreateAd copies them into
		// each new provider.
		m_bannerAdPosition = bannerAdPosition;
		m_rectangleAdPosition = rectangleAdPosition;

		// 建立選用廣告

		// Admob
		m_admob = CreateAd<OGAdAdmob>();

		// Chartboost
		m_chartboost = CreateAd<OGAdChartboost>();

		// Unity
		m_unity = CreateAd<OGAdUnity>();

		// AdList
		m_adList = new List<OGAdBase>()
		{
			m_admob,
			m_chartboost,
			m_unity,
		};

		// Remote 可指定啟用

		if (!string.IsNullOrEmpty(remoteEnableString))
		{
			// Each name in the remote string enables the provider whose AdName equals it
			// (CompareTo returns 0). Because AdName is the type name, an entry of OGAdChartboost
			// enables Chartboost. Empty or unknown names are ignored, and providers that are not
			// named keep their existing EnableAd.
			string[] adNames = OGUtil.ConvertStringtoStringArray(remoteEnableString, false);

			if (adNames != null && adNames.Length > 0)
			{
				for (int i = 0; i < adNames.Length; i++)
				{
					string currAdName = adNames[i];

					foreach (OGAdBase currAd in m_adList)
					{
						if (!string.IsNullOrEmpty(currAdName) && currAdName.CompareTo(currAd.AdName) == 0)
						{
							currAd.EnableAd = true;
							// The break leaves only the inner loop, so a repeated name simply
							// enables the same provider again.
							break;
						}
					}
				}
			}
		}

		// 暫時關閉 Banner & Interstitial

		if (IsDisableBannerAndInterstitial)
		{
			// The saved disable flag turns Admob off even when the remote string named it, so
			// later steps neither initialise nor preload it.
			m_admob.EnableAd = false;
		}

		// 專案沒有工具提供的”影片”型態廣告

		if (!OGKey.EnableOGAdMgrVideo)
		{
			// Without the video key, Chartboost is switched off as well as Unity, which also
			// removes Chartboost as an interstitial source.
			m_chartboost.EnableAd = false;
			m_unity.EnableAd = false;
		}

		// 個別初始化啟用的廣告

		if (m_admob.EnableAd)
		{
			// Initialisation runs after all enabling and disabling, so a provider turned off above
			// is never initialised.
			m_admob.Init();
		}

		if (m_chartboost.EnableAd)
		{
			m_chartboost.Init();
		}

		if (m_unity.EnableAd)
		{
			m_unity.Init();
		}

		// 預載 Interstitial 與 Video

		LoadInterstitial();
		// Preloading comes last because LoadInterstitial and LoadVideo skip any provider whose
		// EnableAd is false.
		LoadVideo();
	}

	// <summary>
	// 顯示廣告 - 橫幅
	// </summary>
	public void ShowBannerIfConditionsAndTimingOk()
	{
		// The diagnostic log runs before the guards so it records which guard would reject the
		// call.
		if (LogEnabled)
		{
			ShowAdIfConditionsAndTimingOkLog("Banner");
		}

		if (!OGKey.EnableTech)
		{
			return;
		}

		if (!OGKey.EnableOGAdMgrBanner)
		{
			return;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		if (m_admob == null)
		{
			return;
		}

		if (!m_admob.EnableAd)
		{
			return;
		}

		// On success the timing id is stamped right away, before ShowBanner runs, so the wait
		// restarts whether or not Admob actually has a banner loaded.
		if (!OGUtil.CheckTimeInSecondsReached(RALNEDEX.Remote.Config.OGAdMgrBannerShowTimingString, "OGAdMgrBannerShowTimingId"))
		{
			return;
		}
		else
		{
			OGUtil.SetTimeInSecondsReached("OGAdMgrBannerShowTimingId");
		}
	
		// Show

		m_admob.ShowBanner();
		// The flag is set without checking HasBanner, so it means a show was requested.
		m_isShowingBanner = true;
	}

	// <summary>
	// 隱藏廣告 - 橫幅
	// </summary>
	public void HideBanner()
	{
		// The flag is cleared first so it reads false even when no Admob provider exists.
		m_isShowingBanner = false;
		
		if (m_admob == null)
		{
			return;
		}

		m_admob.HideBanner();
	}

	// <summary>
	// 刷新 橫幅 廣告
	// </summary>
	public void RefreshBannerIfNeeded()
	{
		if (!OGKey.EnableTech)
		{
			return;
		}

		if (!OGKey.EnableOGAdMgrBanner)
		{
			return;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		// The remote auto-refresh interval is the minimum age of the last load. For example, with
		// 60 and a load 45 seconds ago, RefreshBannerIfLongerThan returns without loading.
		RefreshBannerIfLongerThan(RALNEDEX.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds);
	}

	// <summary>
	// 定時重新整理橫幅廣告
	// </summary>
	public IEnumerator AutoRefreshBannerCoroutine(int intervalInSeconds)
	{
		// This is meant to run through StartCoroutine. When banners are off it ends without
		// touching the auto-refresh flag.
		if (!OGKey.EnableOGAdMgrBanner)
		{
			yield break;
		}

		// From here on, refresh calls made from outside the coroutine do nothing until the loop
		// ends.
		m_enableAutoRefreshBanner = true;

		while (true)
		{
			if (!OGKey.EnableTech)
			{
				break;
			}

			if (IsDisableBannerAndInterstitial)
			{
				break;
			}

			// Each pass waits for the given seconds, then refreshes with interval 0 and
			// isAutoRefresh true, so only the disable flag or Admob's state can block it. For
			// example, with 30 a banner is loaded every 30 seconds.
			yield return new WaitForSeconds(intervalInSeconds);
			RefreshBannerIfLongerThan(0, true);
		}

		// Reached only when EnableTech or the disable flag ends the loop. If the coroutine is
		// stopped from outside, this line never runs and the flag stays set.
		m_enableAutoRefreshBanner = false;
	}

	// <summary>
	// 顯示廣告 - 方塊
	// </summary>
	public void ShowRectangleIfConditionsAndTimingOk()
	{
		if (LogEnabled)
		{
			ShowAdIfConditionsAndTimingOkLog("Rectangle");
		}

		if (!OGKey.EnableTech)
		{
			return;
		}

		if (!OGKey.EnableOGAdMgrRectangle)
		{
			return;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		if (m_admob == null)
		{
			return;
		}

		if (!m_admob.EnableAd)
		{
			return;
		}

		// Rectangles use the banner's timing string and timing id, so showing either one restarts
		// the wait for both.
		if (!OGUtil.CheckTimeInSecondsReached(RALNEDEX.Remote.Config.OGAdMgrBannerShowTimingString, "OGAdMgrBannerShowTimingId"))
		{
			return;
		}
		else
		{
			OGUtil.SetTimeInSecondsReached("OGAdMgrBannerShowTimingId");
		}

		// Show

		m_admob.ShowRectangle();
		// As with banners, the flag is set without checking HasRectangle.
		m_isShowingRectangle = true;
	}

	// <summary>
	// 隱藏廣告 - 方塊
	// </summary>
	public void HideRectangle()
	{
		m_isShowingRectangle = false;

		if (m_admob == null)
		{
			return;
		}

		m_admob.HideRectangle();
	}

	// <summary>
	// 刷新 方塊 廣告
	// </summary>
	public void RefreshRectangleIfNeeded()
	{
		if (!OGKey.EnableTech)
		{
			return;
		}

		if (!OGKey.EnableOGAdMgrRectangle)
		{
			return;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		// Rectangles use the banner auto-refresh interval as well.
		RefreshRectangleIfLongerThan(RALNEDEX.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds);
	}

	// <summary>
	// 定時重新整理方塊廣告
	// </summary>
	public IEnumerator AutoRefreshRectangleCoroutine(int intervalInSeconds)
	{
		if (!OGKey.EnableOGAdMgrRectangle)
		{
			yield break;
		}

		// Same rule as the banner coroutine: while this flag is set, outside calls to
		// RefreshRectangleIfLongerThan do nothing.
		m_enableAutoRefreshRectangle = true;

		while (true)
		{
			if (!OGKey.EnableTech)
			{
				break;
			}

			if (IsDisableBannerAndInterstitial)
			{
				break;
			}

			yield return new WaitForSeconds(intervalInSeconds);
			RefreshRectangleIfLongerThan(0, true);
		}

		m_enableAutoRefreshRectangle = false;
	}

	// <summary>
	// 顯示廣告 - 插頁
	// </summary>
	public bool ShowInterstitialIfConditionsAndTimingOk()
	{
		if (LogEnabled)
		{
			ShowInterstitialIfConditionsAndTimingOkLog();
		}

		if (!OGKey.EnableTech)
		{
			return false;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return false;
		}

		// Unlike banners, the interstitial timing id is stamped only when a provider actually
		// accepted the show, so a failed attempt does not restart the wait.
		if (!OGUtil.CheckTimeInSecondsReached(RALNEDEX.Remote.Config.OGAdMgrInterstitialShowTimingString, "OGAdMgrInterstitialShowTimingId"))
		{
			return false;
		}

		// Index 0 walks the whole remote order list.
		bool success = ShowInterstitial(0);

		if (success)
		{
			OGUtil.SetTimeInSecondsReached("OGAdMgrInterstitialShowTimingId");
		}

		return success;
	}

	// <summary>
	// 檢查是否有可以顯示的影片廣告
	// </summary>
	public bool HasVideo()
	{
		if (!OGKey.EnableTech)
		{
			return false;
		}

		if (!OGKey.EnableOGAdMgrVideo)
		{
			return false;
		}

		// True when either Unity or Chartboost reports a ready video. The providers' EnableAd is
		// not checked here, but ShowVideo checks it later.
		if ((m_unity == null || !m_unity.HasVideo)
		&&  (m_chartboost == null || !m_chartboost.HasVideo))
		{
			return false;
		}

		return true;
	}

	// <summary>
	// 顯示廣告 - 影片
	// </summary>
	public void ShowVideo()
	{
		if (!OGKey.EnableTech)
		{
			return;
		}

		if (!OGKey.EnableOGAdMgrVideo)
		{
			return;
		}

		// Nothing is returned, so callers learn the outcome only through OnVideoShow,
		// OnVideoComplete and OnVideoHide.
		ShowVideo(0);
	}

	// <summary>
	// 暫時關閉 Banner & Interstitial 
	// </summary>
	public void DisableBannerAndInterstitial()
	{
		if (OGKey.EnableTech)
		{
			// The banner is hidden before the flag is saved. The rectangle is not hidden here.
			HideBanner();
			IsDisableBannerAndInterstitial = true;
		}
	}

	// <summary>
	// Event - OnBannerClick
	// </summary>
	public OGAdMgrDelegate OnBannerClick { get; set; }

	// <summary>
	// Event - OnInterstitialShow
	// </summary>
	public OGAdMgrDelegate OnInterstitialShow { get; set; }

	// <summary>
	// Event - OnInterstitialHide
	// </summary>
	public OGAdMgrDelegate OnInterstitialHide { get; set; }

	// <summary>
	// Event - OnVideoShow
	// </summary>
	public OGAdMgrDelegate OnVideoShow { get; set; }

	// <summary>
	// Event - OnVideoHide
	// </summary>
	public OGAdMgrDelegate OnVideoHide { get; set; }

	// <summary>
	// Event - OnVideoComplete
	// </summary>
	public OGAdMgrDelegate OnVideoComplete { get; set; }

	// Property - 暫時關閉 Banner & Interstitial
	private bool IsDisableBannerAndInterstitial
	{
		get
		{
			// Both accessors load the datastore model on first use and cache it in m_db, so the
			// flag can be read before Init.
			if (m_db == null)
			{
				m_db = RALNEDEX.Datastore.GetModel<OGAdMgrDb>();
			}

			return m_db.isDisableBannerAndInterstitial;
		}
		set
		{
			if (m_db == null)
			{
				m_db = RALNEDEX.Datastore.GetModel<OGAdMgrDb>();
			}

			m_db.isDisableBannerAndInterstitial = true;
			// Saving to disk right after the change keeps the flag across sessions.
			RALNEDEX.Datastore.SaveModelToDisk<OGAdMgrDb>();
		}
	}

	// <summary>
	// 建立廣告
	// </summary>
	private T CreateAd<T>() where T : OGAdBase
	{
		// Each provider gets its own GameObject named after its type and parented to this manager,
		// so destroying the manager's object destroys the providers too.
		GameObject adGo = new GameObject();
		adGo.name = typeof(T).Name;
		adGo.transform.parent = this.gameObject.transform;
		T currAd = (T)adGo.AddComponent(typeof(T));
		// AdName becomes the type name, for example OGAdAdmob. The remote enable string, the order
		// strings and the callback dispatch all match against this value.
		currAd.AdName = adGo.name;
		currAd.BannerAdPosition = m_bannerAdPosition;
		currAd.RectangleAdPosition = m_rectangleAdPosition;
		return currAd;
	}

	// <summary>
	// Delegate
	// </summary>
	private void AdDelegate(string jsonString)
	{
		// Expects a JSON object with adName, methodName and detail keys, as built by the
		// three-argument overload. The Dictionary indexers throw KeyNotFoundException if a key is
		// missing.
		Dictionary<string, object> jsonMsg = OGAdMgr_MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		string adName = jsonMsg["adName"] as string;
		string methodName = jsonMsg["methodName"] as string;
		string logMessage = string.Empty;

		// An empty method name is swapped for a marker text that only the final log line uses. No
		// branch below matches it.
		if (string.IsNullOrEmpty(methodName))
		{
			methodName = "methoidName = null";
		}

		// Banner

		else if (methodName == "OnBannerAdLoaded")
		{
			// A load callback from any other provider falls through and is only logged.
			if (adName == m_admob.AdName)
			{
				m_admob.HasBanner = true;
				string detail = string.Empty;

				// The cast plus IsNullOrEmpty turn a null or empty detail into the text "null" for
				// the log.
				if (string.IsNullOrEmpty((string)jsonMsg["detail"]))
				{
					detail = "null";
				}
				else
				{
					detail = jsonMsg["detail"] as string;
				}

				logMessage = "adNetworkName: " + detail;
			}
		}
		else if (methodName == "OnBannerAdFailedToLoad")
		{
			// A failed load is only logged here. HasBanner is left unchanged.
			string detail = string.Empty;

			if (string.IsNullOrEmpty((string)jsonMsg["detail"]))
			{
				detail = "null";
			}
			else
			{
				detail = jsonMsg["detail"] as string;
			}

			logMessage = "error: " + detail;
		}
		else if (methodName == "OnBannerAdOpened" ||
				 methodName == "OnBannerAdLeftApplication")
		{
			// Either the opened callback or the left-application callback raises OnBannerClick.
			if (OnBannerClick != null)
			{
				OnBannerClick();
			}
		}

		// Rectangle

		else if (methodName == "OnRectangleAdLoaded")
		{
			if (adName == m_admob.AdName)
			{
				m_admob.HasRectangle = true;
				string detail = string.Empty;

				if (string.IsNullOrEmpty((string)jsonMsg["detail"]))
				{
					detail = "null";
				}
				else
				{
					detail = jsonMsg["detail"] as string;
				}

				logMessage = "adNetworkName: " + detail;
			}
		}
		else if (methodName == "OnRectangleAdFailedToLoad")
		{
			string detail = string.Empty;

			if (string.IsNullOrEmpty((string)jsonMsg["detail"]))
			{
				detail = "null";
			}
			else
			{
				detail = jsonMsg["detail"] as string;
			}

			logMessage = "error: " + detail;
		}

		// Interstitial

		else if (methodName == "OnInterstitialAdFailedToLoad")
		{
			logMessage = "error: " + (jsonMsg["detail"] as string);
			
			if (adName == m_admob.AdName)
			{
				// The failure goes to the provider that sent it, along with the configured retry
				// interval. A name matching neither Admob nor Chartboost is only logged.
				m_admob.OnFailedToReceiveInterstitial(OGKeyTech.InterstitialFailReloadTimeIntervalInSecs);
			}
			else if (adName == m_chartboost.AdName)
			{
				m_chartboost.OnFailedToReceiveInterstitial(OGKeyTech.InterstitialFailReloadTimeIntervalInSecs);
			}
        }
		else if (methodName == "OnInterstitialAdOpened")
		{
			if (OnInterstitialShow != null)
			{
				OnInterstitialShow();
			}
		}
		else if (methodName == "OnInterstitialAdClosed")
		{
			if (OnInterstitialHide != null)
			{
				OnInterstitialHide();
			}

			// After OnInterstitialHide is raised, the same provider preloads its next
			// interstitial.
			if (adName == m_admob.AdName)
			{
				m_admob.LoadInterstitial();
			}
			else if (adName == m_chartboost.AdName)
			{
				m_chartboost.LoadInterstitial();
			}
		}

		// Video

		else if (methodName == "OnVideoAdFailedToLoad")
		{
			if (adName == m_chartboost.AdName)
			{
				// Only Chartboost receives the retry interval for failed videos.
				m_chartboost.OnFailedToReceiveVideo(OGKeyTech.VideoFailReloadTimeIntervalInSecs);
			}

			logMessage = "error: " + (jsonMsg["detail"] as string);
		}
		else if (methodName == "OnVideoAdOpened")
		{
			if (OnVideoShow != null)
			{
				OnVideoShow();
			}
		}
		else if (methodName == "OnVideoAdClosed")
		{
			if (OnVideoHide != null)
			{
				OnVideoHide();
			}

			// 比較特殊，放在廣告內才會 Load 就不用自己 Load
			if (adName == m_chartboost.AdName)
			{
				m_chartboost.LoadVideo();
			}
		}
		else if (methodName == "OnVideoAdCompleteWithReward")
		{
			if (OnVideoComplete != null)
			{
				// The reward event fires before the detail is logged.
				OnVideoComplete();
			}

			logMessage = "reward: " + (jsonMsg["detail"] as string);
		}

		// Log callbacks are not part of the chain above, so they are checked separately and
		// printed in their own format. Every other callback, matched or not, gets the callback
		// line.
		if (methodName == "Log")
		{
			logMessage = jsonMsg["detail"] as string;

			if (LogEnabled)
			{
				Debug.LogFormat("[{0}] {1} {2}", adName, methodName, logMessage);
			}
		}
		else if (LogEnabled)
		{
			Debug.LogFormat("<<<<< [Callback] {0} {1} {2}", adName, methodName, logMessage);
		}
	}

	// <summary>
	// 重新整理 橫幅 廣告 (最後一次顯示多少秒後)
	// </summary>
	private void RefreshBannerIfLongerThan(int intervalInSeconds = 0, bool isAutoRefresh = false)
	{
		// 太短

		if (DateTime.Now < m_lastRefreshBannerDT.AddSeconds(intervalInSeconds))
		{
			return;
		}

		// Checked here again because the coroutine and the backdoor buttons call this method
		// directly, without the public guards.
		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		// Calls from outside the auto-refresh coroutine return here while it has set the flag.
		if (m_enableAutoRefreshBanner && !isAutoRefresh)
		{
			return;
		}

		if (m_admob == null || !m_admob.EnableAd)
		{
			return;
		}

		// The timestamp moves only when a load is requested, so rejected calls leave the interval
		// measured from the last real load. For example, a load at second 0 with interval 30 lets
		// the next load through from second 30.
		m_admob.LoadBanner();
		m_lastRefreshBannerDT = DateTime.Now;
	}

	// <summary>
	// 重新整理 方塊 廣告 (最後一次顯示多少秒後)
	// </summary>
	private void RefreshRectangleIfLongerThan(int intervalInSeconds = 0, bool isAutoRefresh = false)
	{
		// 太短

		if (DateTime.Now < m_lastRefreshRectangleDT.AddSeconds(intervalInSeconds))
		{
			// Same rule as the banner: the interval is measured from m_lastRefreshRectangleDT,
			// which only a real load updates.
			return;
		}

		if (IsDisableBannerAndInterstitial)
		{
			return;
		}

		if (m_enableAutoRefreshRectangle && !isAutoRefresh)
		{
			return;
		}

		if (m_admob == null || !m_admob.EnableAd)
		{
			return;
		}

		m_admob.LoadRectangle();
		m_lastRefreshRectangleDT = DateTime.Now;
	}

	// <summary>
	// 預載 插頁 廣告
	// </summary>
	private void LoadInterstitial()
	{
		// Admob

		OGAdBase currAd = m_admob;

		// Only Admob and Chartboost are preloaded. Unity is never asked for an interstitial in
		// this class.
		if (currAd != null && currAd.EnableAd)
		{
			currAd.LoadInterstitial();
		}

		// Chartboost

		currAd = m_chartboost;

		if (currAd != null && currAd.EnableAd)
		{
			currAd.LoadInterstitial();
		}
    }

	// <summary>
	// 顯示 插頁 廣告
	// </summary>
	private bool ShowInterstitial(int startIndex)
	{
		bool success = false;
		// Providers are tried in the order the remote string lists them, and the first that shows
		// wins. For example, the list OGAdChartboost then OGAdAdmob tries Chartboost and falls
		// back to Admob when Chartboost has none ready. Names matching no provider are skipped.
		string[] adNames = OGUtil.ConvertStringtoStringArray(RALNEDEX.Remote.Config.OGAdMgrInterstitialOrderString, false);

		if (adNames.Length > 0)
		{
			OGAdBase currAd = null;

			// 指令順序出現的廣告才顯示

			for (int i = startIndex; i < adNames.Length; i++)
			{
				string currAdName = adNames[i];

				// Admob

				currAd = m_admob;

				if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !success)
				{
					success = ShowInterstitial(currAd);

					if (success)
					{
						break;
					}
				}

				// Chartboost

				currAd = m_chartboost;

				if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !success)
				{
					success = ShowInterstitial(currAd);

					if (success)
					{
						break;
					}
				}
			}
		}

		return success;
	}

	// <summary>
	// 顯示 插頁 廣告
	// </summary>
	private bool ShowInterstitial(OGAdBase currAd)
	{
		// 起時在外面已經檢查過一次，這是為了詳細的 Log

		if (!currAd.EnableAd)
		{
			return false;
		}

		// HasInterstitial is the provider's readiness flag. Returning false lets the ordered walk
		// move on to the next name.
		if (!currAd.HasInterstitial)
		{
			return false;
		}

		if (LogEnabled)
		{
			Debug.LogFormat("[OGAdMgr] ShowInterstitial :" + currAd.AdName);
		}

		// True means a show was requested. The opened and closed callbacks report what actually
		// happened.
		currAd.ShowInterstitial();
		return true;
	}

	// <summary>
	// Video
	// </summary>
	private void LoadVideo()
	{
		// Only Chartboost preloads videos here.
		if (m_chartboost != null && m_chartboost.EnableAd)
		{
			m_chartboost.LoadVideo();
		}
	}

	// <summary>
	// 顯示 影片 廣告
	// </summary>
	private void ShowVideo(int startIndex)
	{
		bool success = false;
		// The same ordered walk as interstitials, but over Unity and Chartboost using the video
		// order string. The success result is not returned.
		string[] adNames = OGUtil.ConvertStringtoStringArray(RALNEDEX.Remote.Config.OGAdMgrVideoOrderString, false);

		if (adNames.Length > 0)
		{
			OGAdBase currAd = null;

			// 指令順序出現的廣告才顯示

			for (int i = startIndex; i < adNames.Length; i++)
			{
				string currAdName = adNames[i];

				// Unity

				currAd = m_unity;

				if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !success)
				{
					success = ShowVideo(currAd);

					if (success)
					{
						break;
					}
				}

				// Chartboost

				currAd = m_chartboost;

				if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !success)
				{
					success = ShowVideo(currAd);

					if (success)
					{
						break;
					}
				}
			}
		}
	}

	// <summary>
	// 顯示 影片 廣告
	// </summary>
	private bool ShowVideo(OGAdBase currAd)
	{
		// 起時在外面已經檢查過一次，這是為了詳細的 Log

		if (!currAd.EnableAd)
		{
			return false;
		}

		if (!currAd.HasVideo)
		{
			return false;
		}

		if (LogEnabled)
		{
			Debug.LogFormat("[OGAdMgr] ShowVideo :" + currAd.AdName);
		}

		// True means only that ShowVideo was called on a provider that reported a ready video.
		currAd.ShowVideo();
		return true;
	}

	// <summary>
	// 檢查廣告設定與顯示時間點 
	// </summary>
	private void ShowAdIfConditionsAndTimingOkLog(string adType)
	{
		// Lists each guard's current value so the log shows why a show was skipped. {0} is filled
		// with the ad type.
		string message = @"[OGAdMgr] Show{0}IfConditionsAndTimingOkLog 

OGKey.EnableTech [" + OGKey.EnableTech + @"]
OGKey.EnableOGAdMgrBanner [" + OGKey.EnableOGAdMgrBanner + @"]
OGKey.EnableOGAdMgrRectangle [" + OGKey.EnableOGAdMgrRectangle + @"]
IsDisableBannerAndInterstitial [" + IsDisableBannerAndInterstitial + @"]
CheckTimeInSecondsReached [" + OGUtil.CheckTimeInSecondsReached(RALNEDEX.Remote.Config.OGAdMgrBannerShowTimingString, "OGAdMgrBannerShowTimingId") + @"]
m_admob [ " + (m_admob == null ? "null" : "ok") + @" ]
m_admob.EnableAd [" + (m_admob != null && m_admob.EnableAd) + @"]
";

		Debug.LogFormat(message, adType);
	}

	// <summary>
	// 檢查廣告設定與顯示時間點 
	// </summary>
	private void ShowInterstitialIfConditionsAndTimingOkLog()
	{
		string message = @"[OGAdMgr] ShowInterstitialIfConditionsAndTimingOkLog 

OGKey.EnableTech [" + OGKey.EnableTech + @"]
IsDisableBannerAndInterstitial [" + IsDisableBannerAndInterstitial + @"]
CheckTimeInSecondsReached [" + OGUtil.CheckTimeInSecondsReached(RALNEDEX.Remote.Config.OGAdMgrInterstitialShowTimingString, "OGAdMgrInterstitialShowTimingId") + @"]
";

		Debug.LogFormat(message);
	}

	// <summary>
	// Backdoor
	// </summary>
	public void _RegisterBackdoor()
	{
		// Registers debug buttons. The per-provider buttons are added only for providers that
		// exist and are enabled at the time of this call, so it needs to run after Init.
		RALNEDEX.Backdoor.AddTitle("[ OGAdMgr ]");

		// OGKey 等級

		RALNEDEX.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			RALNEDEX.AdMgr.LogEnabled = !RALNEDEX.AdMgr.LogEnabled;
			OGUtil.SendStatusToBackdoor("AdMgr Log Enabled = " + RALNEDEX.AdMgr.LogEnabled);
		});

		RALNEDEX.Backdoor.AddButton("Print Info", () =>
		{
			// Base

			Debug.Log(@"[OGAdMgr] Print Info Base 

OGKey.EnableTech [" + OGKey.EnableTech + @"]
OGKey.EnableOGAdMgrBanner [" + OGKey.EnableOGAdMgrBanner + @"]
OGKey.EnableOGAdMgrRectangle [" + OGKey.EnableOGAdMgrRectangle + @"]
OGKey.EnableOGAdMgrVideo [" + OGKey.EnableOGAdMgrVideo + @"]
");

			// Admob

			if (!Application.isEditor && m_admob != null)
			{
				Debug.Log(@"[OGAdMgr] Print Info admob 

Admob Enable [" + m_admob.EnableAd + @"]
Admob Banner ID [" + m_admob.BannerId + @"]
Admob Rectangle ID [" + m_admob.RectangleId + @"]
Admob Interstitial Id [" + m_admob.InterstitialId + @"]
Admob Has Banner [" + m_admob.HasBanner + @"]
Admob Has Rectangle [" + m_admob.HasRectangle + @"]
Admob Has Interstitial [" + m_admob.HasInterstitial + @"]
");
			}

			// Chartboost

			if (!Application.isEditor && m_chartboost != null)
			{
				Debug.Log(@"[OGAdMgr] Print Info Chartboost 

Chartboost Enable [" + m_chartboost.EnableAd + @"]
Chartboost App Id [" + m_chartboost.AppId + @"]
Chartboost Signature [" + m_chartboost.Signature + @"]
Chartboost Has Interstitial [" + m_chartboost.HasInterstitial + @"]
Chartboost Has Video [" + m_chartboost.HasVideo + @"]
");
			}

			// Unity

			if (!Application.isEditor && m_admob != null)
			{
				Debug.Log(@"[OGAdMgr] Print Info Unity 

Unity Enable [" + m_unity.EnableAd + @"]
Unity Id [" + m_unity.AppId + @"]
Unity HasVideo [" + m_unity.HasVideo + @"]
");
			}
		});

		// Banner

		if (OGKey.EnableOGAdMgrBanner)
		{
			// The unconditional buttons call Admob directly, skipping the guards, the timing stamp
			// and the showing flag.
			RALNEDEX.Backdoor.AddButton("Show Banner (無條件)", () =>
			{
				if (m_admob != null)
				{
					m_admob.ShowBanner();
				}
			});
			RALNEDEX.Backdoor.AddButton("ShowBannerIfConditionsAndTimingOk", () =>
			{
				ShowBannerIfConditionsAndTimingOk();
			});
			RALNEDEX.Backdoor.AddButton("Hide Banner", RALNEDEX.AdMgr.HideBanner);
			RALNEDEX.Backdoor.AddButton("Refresh Banner", () =>
			{
				// Logs the last refresh time plus the button's interval. The refresh still does
				// nothing while auto refresh is active, because it passes isAutoRefresh as false.
				Debug.LogFormat("OGAdMgr RefreshBannerIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, m_lastRefreshBannerDT.AddSeconds(0));
				RefreshBannerIfLongerThan(0);
			});
			RALNEDEX.Backdoor.AddButton("Refresh Banner (30)", () =>
			{
				Debug.LogFormat("OGAdMgr RefreshBannerIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, m_lastRefreshBannerDT.AddSeconds(30));
				RefreshBannerIfLongerThan(30);
			});
			// Other
			RALNEDEX.Backdoor.AddSpacing();
		}

		// Rectangle

		if (OGKey.EnableOGAdMgrRectangle)
		{
			RALNEDEX.Backdoor.AddButton("Show Rectangle (無條件)", () =>
			{
				if (m_admob != null)
				{
					m_admob.ShowRectangle();
				}
			});
			RALNEDEX.Backdoor.AddButton("ShowRectangleIfConditionsAndTimingOk", () =>
			{
				ShowRectangleIfConditionsAndTimingOk();
			});
			RALNEDEX.Backdoor.AddButton("Hide Rectangle", RALNEDEX.AdMgr.HideRectangle);
			RALNEDEX.Backdoor.AddButton("Refresh Rectangle", () =>
			{
				Debug.LogFormat("OGAdMgr RefreshRectangleIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, m_lastRefreshRectangleDT.AddSeconds(0));
				RefreshRectangleIfLongerThan(0);
			});
			RALNEDEX.Backdoor.AddButton("Refresh Rectangle (30)", () =>
			{
				Debug.LogFormat("OGAdMgr RefreshRectangleIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, m_lastRefreshRectangleDT.AddSeconds(30));
				RefreshRectangleIfLongerThan(30);
			});
			// Other
			RALNEDEX.Backdoor.AddSpacing();
		}

		// Interstitial

		RALNEDEX.Backdoor.AddButton("Show Interstitial (無條件)", () =>
		{
			// Walks the remote order with no tech or timing check and no timing stamp.
			ShowInterstitial(0);
		});
		RALNEDEX.Backdoor.AddButton("Show Interstitial (Conditions & Timed)", () =>
		{
			ShowInterstitialIfConditionsAndTimingOkLog();
			ShowInterstitialIfConditionsAndTimingOk();
		});
		RALNEDEX.Backdoor.AddButton("Load Interstitial", RALNEDEX.AdMgr.LoadInterstitial);
		// Other
		RALNEDEX.Backdoor.AddSpacing();

		// Video

		if (OGKey.EnableOGAdMgrVideo)
		{
			RALNEDEX.Backdoor.AddButton("Show Video", () =>
			{
				ShowVideo(0);
			});
			RALNEDEX.Backdoor.AddButton("Load Video", () =>
			{
				LoadVideo();
			});

			// Other
			RALNEDEX.Backdoor.AddSpacing();
		}

		// Admob

		if (m_admob != null && m_admob.EnableAd && OGKey.EnableOGAdMgrBanner)
		{
			RALNEDEX.Backdoor.AddButton("Show Banner Admob", () =>
			{
				m_admob.ShowBanner();
			});
		}

		if (m_admob != null && m_admob.EnableAd && OGKey.EnableOGAdMgrRectangle)
		{
			RALNEDEX.Backdoor.AddButton("Show Rectangle Admob", () =>
			{
				m_admob.ShowRectangle();
			});
		}

		if (m_admob != null && m_admob.EnableAd)
		{
			RALNEDEX.Backdoor.AddButton("Show Interstitial Admob", () =>
			{
				ShowInterstitial(m_admob);
			});
		}

		// Chartboost

		if (m_chartboost != null && m_chartboost.EnableAd && OGKey.EnableOGAdMgrVideo)
		{
			// The Chartboost buttons also require the video key, matching Init, which disables
			// Chartboost when that key is off.
			RALNEDEX.Backdoor.AddButton("Show Interstitial Chartboost", () =>
			{
				ShowInterstitial(m_chartboost);
			});
			RALNEDEX.Backdoor.AddButton("Show Video Chartboost", () =>
			{
				ShowVideo(m_chartboost);
			});
		}

		// Unity

		if (m_unity != null && m_unity.EnableAd && OGKey.EnableOGAdMgrVideo)
		{
			RALNEDEX.Backdoor.AddButton("Show Video Unity", () =>
			{
				ShowVideo(m_unity);
			});
		}

		// Other
		RALNEDEX.Backdoor.AddSpacing();
	}

	// <summary>
	// Delegate
	// </summary>
	private void AdDelegate(string adName, string methodName, string detail)
	{
		// Packs the three values into JSON so that both the Admob and Unity callbacks go through
		// the single parsing path in the one-argument overload.
		Dictionary<string, string> jsonMsg = new Dictionary<string, string>()
		{
			{ "adName", adName },
			{ "methodName", methodName },
			{ "detail", detail },
		};

		AdDelegate(Json.Serialize(jsonMsg));
	}

	// <summary>
	// __AdmobAdDelegate
	// </summary>
	public void __AdmobAdDelegate(string methodName, string detail = "")
	{
		// Tags the callback with Admob's AdName. The detail defaults to empty, which the branches
		// that check it log as "null".
		AdDelegate(m_admob.AdName, methodName, detail);
	}

	// <summary>
	// __UnityDelegate
	// </summary>
	public void __UnityDelegate(string methodName, string detail)
	{
		// Tags the callback with Unity's AdName before the shared dispatch.
		AdDelegate(m_unity.AdName, methodName, detail);
	}

	// <summary>
	// _OnApplicationPause
	// </summary>
	public void _OnApplicationPause(bool pauseStatus)
	{
		if (Application.isEditor)
		{
			return;
		}

		if (m_chartboost == null)
		{
			return;
		}

		// Only Chartboost is told about pause changes.
		m_chartboost._OnApplicationPause(pauseStatus);
	}
}
