/*
 * Checks the app version against remote config at start-up and offers a store upgrade. A
 * compulsory match shows an alert whose only button opens the store. Otherwise, a newer remote
 * "latest" version shows an optional alert. On resume, only the compulsory check runs. Debug
 * buttons reach the private checks by SendMessage on the GameObject named after the singleton, so
 * they can trigger alerts and fake the current version.
 */
using System;
using UnityEngine;

/// <summary>
/// Because the app version upgrade same to iOS and Android
/// So all setting use OGKeyTech or OGRemoteConfig
/// </summary>
public class OGUpgrade : Singleton<OGUpgrade>, IOGUpgrade
{
    /// <summary>
    /// Only guards the log lines; it is flipped from a debug button.
    /// </summary>
    private bool m_logEnabled;
    public bool LogEnabled {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    private string m_currVersion = string.Empty;
    private string m_latestAppVersion = string.Empty;
    private string m_compulsoryUpgradeAppVersion = "{}";
    private string m_appleAppId;
    private string m_androidPackageName;


    /// <summary>
    /// Store ids and the current version are read once here. The remote version values are read
    /// again on each check, so later config changes still apply.
    /// </summary>
    public void Init() {
        if ( LogEnabled ) {
            Debug.Log( "OGUpgrade init" );
        }
        // Don't recommend change to remote setting
        m_currVersion = OGKeyTech.AppVersion;
        m_androidPackageName = OGKeyTech.AndroidPackageName;
        m_appleAppId = OGKeyTech.IOSAppId;
        m_latestAppVersion = OG.Remote.Config.OGUpgradeAndroidLatestAppVersion;
        m_compulsoryUpgradeAppVersion = OG.Remote.Config.OGUpgradeAndroidCompulsoryUpgradeAppVersion;

        CheckUpgradeAtAppOpen();
    }

    /// <summary>
    /// This is not a Unity message name, so it runs only when a caller forwards the pause state. A
    /// false value means the app has resumed.
    /// </summary>
    public void _OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus) {
            if ( CheckCompulsoryUpgrade() ) {
                ShowCompulsoryUpgradeAlert();
            }
        }
    }
    
    /// <summary>
    /// The compulsory check comes first, so the optional alert never stacks on top of a compulsory
    /// one.
    /// </summary>
    private void CheckUpgradeAtAppOpen() {
        // Check first time (App open and initialize)
        if ( CheckCompulsoryUpgrade() ) {
            // Show compulsory upgrade alert
            ShowCompulsoryUpgradeAlert();
        } else if ( CheckOptionUpgrade() ) {
            // Show option upgrade alert
            ShowOptionUpgradeAlert();
        } else {
            // AppVersion is latest version
        }
    }

    private bool CheckOptionUpgrade() {
        // Option upgrade app version
        m_latestAppVersion = OG.Remote.Config.OGUpgradeAndroidLatestAppVersion;

        // A missing remote or local version means no optional upgrade.
        if ( string.IsNullOrEmpty( m_latestAppVersion ) || string.IsNullOrEmpty( m_currVersion ) ) {
            return false;
        }

        // Return result
        bool valRet = false;
        try {
            // Versions are compared as decimals. For example, latest "1.3" and current "1.2" give
            // 1.3 > 1.2, which is true. Text that fails to parse is logged and treated as no
            // upgrade.
            valRet = Convert.ToDouble( m_latestAppVersion ) > Convert.ToDouble( m_currVersion );
        } catch (Exception e) {
            Debug.LogError("Exception caught: " + e.ToString());
        }
        return valRet;
    }

    private bool CheckCompulsoryUpgrade() {
        // Fetch remote config
        m_compulsoryUpgradeAppVersion = OG.Remote.Config.OGUpgradeAndroidCompulsoryUpgradeAppVersion;

        // Convert to double array
        double[] compulsoryAppVersion = OGUtil.ConvertStringtoDoubleArray( m_compulsoryUpgradeAppVersion );

        // Check app version
        bool valRet = false;
        // Returns true when any listed version equals the current version as a double. For
        // example, a list holding 1.2 matches current "1.2". An empty list gives false.
        foreach ( var each in compulsoryAppVersion ) {
            if ( each == Convert.ToDouble( m_currVersion ) ) {
                valRet = true;
                break;
            }
        }
        return valRet;
    }
    #region Alert

    private void ShowOptionUpgradeAlert() {
        OGNativeHelper.Instance.ShowAlert( OGKeyTech.OptionUpgradeTitle, OGKeyTech.OptionUpgradeMessage, OGKeyTech.OptionUpgradeNegativeButton, OGKeyTech.OptionUpgradePositiveButton, ( int buttonIndex ) => {
            // Only button index 1 opens the store. Any other index just closes the alert.
            if ( buttonIndex == 1 ) {
                OGNativeHelper.Instance.OpenDeviceAppStore( m_appleAppId, m_androidPackageName );
            }
        } );
    }
    private void ShowCompulsoryUpgradeAlert() {
        // Has a single button, and any press opens the store.
        OGNativeHelper.Instance.ShowAlert( OGKeyTech.CompulsoryUpgradeTitle, OGKeyTech.CompulsoryUpgradeMessage, OGKeyTech.CompulsoryUpgradePositiveButton, ( int buttonIndex ) => {
            OGNativeHelper.Instance.OpenDeviceAppStore( m_appleAppId, m_androidPackageName );
        } );
    }
    #endregion Alert
    
    #region Backdoor
    /// <summary>
    /// Forces fixed store ids before showing the alert. The ids stay in the fields, so any later
    /// alert in this session uses them too.
    /// </summary>
    private void _CheckOptionUpgrade() {
        bool checkRetVal = CheckOptionUpgrade();
        if ( checkRetVal ) {
            m_appleAppId = "YOUR_APPLE_APP_ID";
            m_androidPackageName = "com.example.sampleapp";
            ShowOptionUpgradeAlert();
        }
        OGUtil.SendStatusToBackdoor( "[OGUpgrade] Check Option Upgrade:" + checkRetVal );
    }
    private void _CheckCompulsoryUpgrade() {
        bool checkRetVal = CheckCompulsoryUpgrade();
        if ( checkRetVal ) {
            m_appleAppId = "YOUR_APPLE_APP_ID";
            m_androidPackageName = "com.example.sampleapp";
            ShowCompulsoryUpgradeAlert();
        }
        OGUtil.SendStatusToBackdoor( "[OGUpgrade] Check Compulsory Upgrade:" + checkRetVal );
    }

    /// <summary>
    /// Opens a number-pad keyboard prefilled with the current version. The entered text replaces
    /// m_currVersion in memory, so the checks can be tried against other versions.
    /// </summary>
    private void _ChangeCurrAppVersion() {
        OnKeyboardDoneEvent dealWithInput = (string text) => {
            m_currVersion = text;
            OGUtil.SendStatusToBackdoor( "[OGUpgrade] Change Curr AppVersion:" + m_currVersion );
        };
        OGNativeHelper.Instance.OpenKeyboard( m_currVersion, dealWithInput, TouchScreenKeyboardType.NumberPad, true, false, false, false, string.Empty );
    }

    private void _PrintCheckInfo() {
        if ( m_logEnabled ) {
            Debug.Log( string.Format( "[OGUpgrade] Info\nCurrent Version:{0}\nlatest App Version:{1}\ncompulsory Upgrade App Version:{2}\n",
            m_currVersion, m_latestAppVersion, m_compulsoryUpgradeAppVersion ) );
        }
    }

    /// <summary>
    /// Buttons call the private methods by string through SendMessage. Renaming one of those
    /// methods, or the singleton's GameObject, breaks its button without a compile error.
    /// </summary>
    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle( "[ OGUpgrade ]" );
        OG.Backdoor.AddButton( "Enable/Disable Log", () => {
            OG.Upgrade.LogEnabled = !OG.Upgrade.LogEnabled;
            OGUtil.SendStatusToBackdoor( string.Format( "{0}", ( OG.Upgrade.LogEnabled ? "[OGUpgrade] Enable log" : "[OGUpgrade] Disable log" )) );
        } );

        OG.Backdoor.AddButton( "Check Option Upgrade", () => {
            GameObject.Find( OG.Upgrade.name ).SendMessage( "_CheckOptionUpgrade" );
        } );

        OG.Backdoor.AddButton( "Check Compulsory Upgrade", () => {
            GameObject.Find( OG.Upgrade.name ).SendMessage( "_CheckCompulsoryUpgrade" );
        } );

        OG.Backdoor.AddButton( "Change Current AppVersion", () => {
            GameObject.Find( OG.Upgrade.name ).SendMessage( "_ChangeCurrAppVersion" );
        } );
        
        OG.Backdoor.AddButton( "Print Check Info", () => {
            GameObject.Find( OG.Upgrade.name ).SendMessage( "_PrintCheckInfo" );
        } );
        OG.Backdoor.AddSpacing();
    }
    #endregion Backdoor

}
