/*
 * Wraps a GoogleAnalyticsV4 component to send event hits and keeps a persisted record of which
 * once-only events were already sent. Init creates a child GameObject carrying the component,
 * configures it from the given tracking ids and app keys, marks the wrapper ready and sends an
 * app-open event. Every public event method returns early unless tech is enabled and Init has
 * completed. The Db property lazily loads OGAnalyticsDb and migrates it, pulling older values from
 * PlayerPrefs. Once-only and split events store their keys in a comma-joined string inside that
 * model, and IsUniqueEvent checks this list before each send.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Xml.Serialization;

/// <summary>
/// Persisted analytics state, loaded and migrated through OGGoogleAnalytics.Db.
/// </summary>
public class OGAnalyticsDb
{
    public int dbSchemaVersion;
    public bool hasSentUserCount;
    /// <summary>
    /// Not written by XML serialization, so the value set in code is always the target schema that
    /// Db migrates to.
    /// </summary>
    [XmlIgnore]
    public int AppDbSchemaVersion = 1;
    /// <summary>
    /// Comma-joined keys of events already sent once; new keys are appended by SaveUniqueEvent.
    /// </summary>
    public string uniqueEventStrings = string.Empty;
    public string appVersionString = "Unknown";
}

public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics>, IOGGoogleAnalytics
{
    private bool m_logEnabled;
    /// <summary>
    /// Set only at the end of a successful Init; the event methods return early while it is false.
    /// </summary>
    private bool isInit;
    private GoogleAnalyticsV4.DebugMode m_logLevel;
    private GoogleAnalyticsV4 m_analytics;
    private OGAnalyticsDb m_db;

    /// <summary>
    /// Maps true to VERBOSE and false to ERROR. The level is pushed to the component if one exists;
    /// otherwise Init copies it when creating one.
    /// </summary>
    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set
        {
            m_logEnabled = value;
            m_logLevel = m_logEnabled ? GoogleAnalyticsV4.DebugMode.VERBOSE : GoogleAnalyticsV4.DebugMode.ERROR;
            if (m_analytics != null)
            {
                m_analytics.logLevel = m_logLevel;
            }
        }
    }

    public OGAnalyticsDb Db
    {
        get
        {
            if (m_db == null)
            {
                m_db = Singleton<OGDatastore>.Instance.GetModel<OGAnalyticsDb>();
                // Runs one step per schema version and saves after each step. For example, a
                // stored version of 0 copies the PlayerPrefs values, is incremented to 1, is
                // saved, and the loop ends.
                while (m_db.dbSchemaVersion < m_db.AppDbSchemaVersion)
                {
                    switch (m_db.dbSchemaVersion)
                    {
                        case 0:
                            m_db.uniqueEventStrings = PlayerPrefs.GetString("OGAnalytics_UniqueEventStrings", string.Empty);
                            m_db.appVersionString = PlayerPrefs.GetString("OGAnalytics_AppVersionString", "Unknown");
                            int hasSentUserCount = PlayerPrefs.GetInt("OGAnalytics_HasSentUserCount", 0);
                            // Only a non-zero pref is copied, so a stored true is never reset to
                            // false.
                            if (Convert.ToBoolean(hasSentUserCount))
                            {
                                m_db.hasSentUserCount = Convert.ToBoolean(hasSentUserCount);
                            }
                            break;
                        default:
                            m_db.dbSchemaVersion = m_db.AppDbSchemaVersion;
                            break;
                    }
                    m_db.dbSchemaVersion++;
                    Singleton<OGDatastore>.Instance.SaveModelToDisk<OGAnalyticsDb>();
                }
            }
            return m_db;
        }
    }

    /// <summary>
    /// An empty Android id aborts setup whatever the platform, leaving isInit false so every event
    /// call does nothing.
    /// </summary>
    public void Init(string trackingIOSId, string trackingAndroidId, bool sendLaunchEvent, bool UncaughtExceptionReporting)
    {
        if (string.IsNullOrEmpty(trackingAndroidId))
        {
            if (LogEnabled)
            {
                Debug.LogWarningFormat("[{0}] {1} Init trackingAndroidId == null", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
            return;
        }
        GameObject analyticsObject = new GameObject();
        // Concatenating the type gives its name, so the child object is named
        // "~GoogleAnalyticsV4".
        analyticsObject.name = "~" + typeof(GoogleAnalyticsV4);
        analyticsObject.transform.parent = gameObject.transform;
        m_analytics = analyticsObject.AddComponent<GoogleAnalyticsV4>();
        m_analytics.IOSTrackingCode = trackingIOSId;
        m_analytics.androidTrackingCode = trackingAndroidId;
        m_analytics.productName = OGKey.AppStoreTitle;
        m_analytics.bundleIdentifier = OGKeyTech.BundleId;
        m_analytics.bundleVersion = OGKeyTech.AppVersion;
        m_analytics.sendLaunchEvent = sendLaunchEvent;
        m_analytics.UncaughtExceptionReporting = UncaughtExceptionReporting;
        m_analytics.logLevel = m_logLevel;
        m_analytics.Init();
        // Must be set before SendAppOpenEvent, whose BasicEventOnlyOnce call returns early while
        // isInit is false.
        isInit = true;
        SendAppOpenEvent();
        Singleton<OGRemote>.Instance.onRemoteConfigRefreshedDelegate += OnRemoteConfigRefreshed;
        if (m_logEnabled)
        {
            Debug.Log("[OGAnalytics] Init Successful!\n");
        }
    }

    private void OnRemoteConfigRefreshed(bool isNewVersion)
    {
        if (!OGKey.EnableTech || !isInit)
        {
            return;
        }
    }

    /// <summary>
    /// The value is cast to long, which truncates toward zero, so 2.9 is sent as 2. Exceptions are
    /// logged and not rethrown.
    /// </summary>
    public void BasicEvent(string category, string action, string label, float value)
    {
        if (!OGKey.EnableTech || !isInit)
        {
            return;
        }
        try
        {
            m_analytics.LogEvent(new EventHitBuilder().SetEventCategory(category).SetEventAction(action).SetEventLabel(label).SetEventValue((long)value));
        }
        catch (Exception e)
        {
            Debug.LogError("[OGAnalytics] Exception caught: " + e.ToString());
        }
    }

    /// <summary>
    /// Uniqueness is keyed on uniqueString alone, so a second call with the same key but a
    /// different category sends nothing. A null action becomes "(Unique)".
    /// </summary>
    public void BasicEventOnlyOnce(string uniqueString, string category, string action, string label, float value)
    {
        if (!OGKey.EnableTech || !isInit)
        {
            return;
        }
        try
        {
            string uniqueAction = action == null ? "(Unique)" : "(Unique) " + action;
            if (IsUniqueEvent(uniqueString))
            {
                m_analytics.LogEvent(new EventHitBuilder().SetEventCategory(category).SetEventAction(uniqueAction).SetEventLabel(label).SetEventValue((long)value));
                SaveUniqueEvent(uniqueString);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("[OGAnalytics] Exception caught: " + e.ToString());
        }
    }

    /// <summary>
    /// Each call sends under the lowest unused ordinal from 1 to 10. For example, the third call
    /// with the same category and action sends the third suffix, and calls after the tenth send
    /// nothing.
    /// </summary>
    public void BasicEventSplitNTimes(string category, string action, string label, float value)
    {
        if (!OGKey.EnableTech || !isInit)
        {
            return;
        }
        try
        {
            bool fired = false;
            for (int i = 1; i <= 10; i++)
            {
                string timeSuffix = "(" + OGUtil.Ordinal(i) + "Time)";
                string eventAction = action == null ? timeSuffix : action + " " + timeSuffix;
                // The key is built from category and the suffixed action, so counts are kept
                // separately per category and action pair.
                string eventName = CombineEventName(category, eventAction, null);
                if (IsUniqueEvent(eventName))
                {
                    m_analytics.LogEvent(new EventHitBuilder().SetEventCategory(category).SetEventAction(eventAction).SetEventLabel(label).SetEventValue((long)value));
                    SaveUniqueEvent(eventName);
                    fired = true;
                    break;
                }
            }
            if (!fired && m_logEnabled)
            {
                Debug.LogFormat("[OGAnalytics] FireDesignEventSplitNTimes() : Event [ {0} ] not fired as event fired > 5 times.", CombineEventName(category, action, null));
            }
        }
        catch (Exception e)
        {
            Debug.LogError("[OGAnalytics] Exception caught: " + e.ToString());
        }
    }

    /// <summary>
    /// Null parts are skipped and a null category becomes empty. For example, ("Shop", "Buy", null)
    /// gives "Shop:Buy" and (null, "Buy", null) gives ":Buy".
    /// </summary>
    private string CombineEventName(string category, string subCategory, string outcome)
    {
        string eventName = category;
        if (eventName == null)
        {
            eventName = string.Empty;
        }
        if (subCategory != null)
        {
            eventName = eventName + ":" + subCategory;
        }
        if (outcome != null)
        {
            eventName = eventName + ":" + outcome;
        }
        return eventName;
    }

    /// <summary>
    /// Returns true when the key is not yet recorded; reading Db here may trigger the lazy load and
    /// migration.
    /// </summary>
    private bool IsUniqueEvent(string eventUniqueString)
    {
        // An event counts as sent if its key is one of the keys in the comma-joined list.
        return Array.IndexOf(Db.uniqueEventStrings.Split(','), eventUniqueString) < 0;
    }

    /// <summary>
    /// Skips keys already present so none is stored twice, then saves to disk on every new key. For
    /// example, storing "A" and then "B" gives "A,B".
    /// </summary>
    private void SaveUniqueEvent(string eventUniqueString)
    {
        if (!IsUniqueEvent(eventUniqueString))
        {
            return;
        }
        if (string.IsNullOrEmpty(Db.uniqueEventStrings))
        {
            Db.uniqueEventStrings = eventUniqueString;
        }
        else
        {
            Db.uniqueEventStrings = string.Format("{0},{1}", Db.uniqueEventStrings, eventUniqueString);
        }
        Singleton<OGDatastore>.Instance.SaveModelToDisk<OGAnalyticsDb>();
    }

    /// <summary>
    /// The first launch sends VirginAppOpen once. On later launches a version change sends an
    /// upgrade event keyed by the new version. For example, a stored "1.0" and a current "1.1" send
    /// key "UpgradeAppOpen1.1" with label "fromVersion1.0".
    /// </summary>
    private void SendAppOpenEvent()
    {
        string appVersion = OGKeyTech.AndroidAppVersion;
        if (IsUniqueEvent("VirginAppOpen"))
        {
            BasicEventOnlyOnce("VirginAppOpen", "VirginAppOpen", "Version" + appVersion, "AppTimeInSeconds", OG.Stats.AppTimeInSeconds);
        }
        else if (Db.appVersionString != appVersion)
        {
            BasicEventOnlyOnce("UpgradeAppOpen" + appVersion, "UpgradeAppOpen", "Version" + appVersion, "fromVersion" + Db.appVersionString, OG.Stats.AppTimeInSeconds);
        }
        // Recorded after the check, so an upgrade event fires once per version change and never on
        // the first launch.
        Db.appVersionString = appVersion;
        Singleton<OGDatastore>.Instance.SaveModelToDisk<OGAnalyticsDb>();
    }

    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGGoogleAnalytics ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", () =>
        {
            Singleton<OGGoogleAnalytics>.Instance.LogEnabled = !Singleton<OGGoogleAnalytics>.Instance.LogEnabled;
            OGUtil.SendStatusToBackdoor("OGGoogleAnalytics Log Enabled = " + Singleton<OGGoogleAnalytics>.Instance.LogEnabled);
        });
        // These buttons trigger engine analytics calls with fixed sample arguments.
        OG.Backdoor.AddButton("OGAnalytics AfterRewardedCharacter", () =>
        {
            OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter("Tiger");
        });
        OG.Backdoor.AddButton("OGAnalytics AfterBuyingCharacter", () =>
        {
            OG.EngineDmz.OGAnalytics_CharShop_AfterBuyingCharacter(10, "Tiger");
        });
        OG.Backdoor.AddButton("Print Info", Singleton<OGGoogleAnalytics>.Instance._PrintInfo);
    }

    /// <summary>
    /// Logs the ids stored in OGKeyTech rather than the ones given to Init.
    /// </summary>
    public void _PrintInfo()
    {
        Debug.Log("OGGoogleAnalytics IOS Tracking Id " + OGKeyTech.OGGoogleAnalyticsIOSTrackingId);
        Debug.Log("OGGoogleAnalytics Android Tracking Id " + OGKeyTech.OGGoogleAnalyticsAndroidTrackingId);
    }
}

/// <summary>
/// Marker property attribute that carries no data.
/// </summary>
public class AdvertiserOptInAttribute : PropertyAttribute
{
    public AdvertiserOptInAttribute()
    {

    }
}

// Tooltip 
public class TooltipAttribute : PropertyAttribute {
	/// <summary>
	/// Text passed to the constructor, read-only after construction.
	/// </summary>
	public readonly string text;

	public TooltipAttribute( string text )
	{
		this.text = text;
	}
}
