/*
 * Starts a set of engine services held under OG and several singletons, then routes their events
 * back into this MonoBehaviour singleton. InitPlugins must run first. It reads key settings, sets
 * logging on most services, starts the core services in every case and the rest only when
 * OGKey.EnableTech is true, and attaches handlers as it goes. Show and hide events from popups,
 * ads, rate-us, cross-sell and the backdoor go through ShowPopup and ClosePopup. Backdoor buttons
 * set the enableFPSRecording flag, which the game start and end calls read. OnApplicationPause
 * forwards pause state to the same groups of services.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OGEngine : Singleton<OGEngine>
{
    /// <summary>
    /// Name of the scene object that InstantiateEnginePrefab looks up, or creates, so it can parent
    /// every prefab it spawns.
    /// </summary>
    public const string OGTechnologiesGameObjectName = "OGTechnologies";

    /// <summary>
    /// Starts false. Only the backdoor FPS buttons change it, and GameScene_GameStart and
    /// GameScene_OnGameEnd check it before they touch the FPS recorder.
    /// </summary>
    private bool enableFPSRecording;

    public static readonly string EngineVersion = "5.1.3";
    /// <summary>
    /// Built once from EngineVersion during type initialization, giving "OGEngine-v5.1.3".
    /// EngineVersion is declared above it, so its value is already set when this one is built.
    /// </summary>
    public static readonly string EngineVersionString = "OGEngine-v" + EngineVersion;

    //-------------------------------

    // Public

    public void InitPlugins()
    {
        // Runs before any of the OGKey or OGKeyTech reads below.
        OGKeyUtil.Init();
        
        // =============
        
        EnableAllLogs(OGKey.EnableTechLogs);
        
        // Datastore starts before Remote and the rest. Each Init helper except OGFacebookInit
        // catches and logs its own exception, so a failing service does not stop the helpers after
        // it.
        OGDatastoreInit();
        
        // Remote starts before the tech block. OGCrossSellInit, OGRateUsInit and OGAdMgrInit read
        // OG.Remote.Config values, and OGBackdoorInit subscribes to a Remote event, so this order
        // puts Remote.Init ahead of them.
        OGRemoteInit();
        OGStatsInit();
        OGNativeHelperInit();
        OGBackdoorInit();

        // =============

        if (OGKey.EnableTech)
        {
            // Everything in this block runs only when OGKey.EnableTech is true.
            // PopulateBackdoorButtons and OnApplicationPause use the same flag to pick which of
            // these services they touch.
            OGGoogleAnalyticsInit();

            OGCrossSellInit();
            OGRateUsInit();
            OGIapInit();
            OGAdMgrInit();
            OGUpgradeInit();

            OGFacebookInit();
            OGGeoipInit();
            OGParseInit();
            OGAppseeInit();
            OGVideoInit();
        }

        // Checked whether or not EnableTech is set, and after OGBackdoorInit has run. It calls the
        // opening method that skips authorization.
        if (OGKeyTech.OpenBackdoorOnStartup)
        {
            Singleton<OGBackdoor>.Instance._OpenBackdoorWithoutAuthenication();
        }
    }

    /// <summary>
    /// Sets one shared log switch on the listed services. OGAppsee, OGVideo and OGFpsRecorder are
    /// not in this list; the FPS recorder gets its own switch in GameScene_GameStart.
    /// </summary>
    private void EnableAllLogs(bool enableLogs)
    {        
        OG.Datastore.LogEnabled = enableLogs;
        OG.Remote.LogEnabled = enableLogs;
        
        OG.Stats.LogEnabled = enableLogs;
        OG.NativeHelper.LogEnabled = enableLogs;
        OG.Backdoor.LogEnabled = enableLogs;
        
        OG.GoogleAnalytics.LogEnabled = enableLogs;
        OG.CrossSell.LogEnabled = enableLogs;
        OG.RateUs.LogEnabled = enableLogs;
        OG.Iap.LogEnabled = enableLogs;
        OG.AdMgr.LogEnabled = enableLogs;
        OG.Upgrade.LogEnabled = enableLogs;

        OG.Facebook.LogEnabled = enableLogs;
        OG.Geoip.LogEnabled = enableLogs;
        OG.ParseAnalytics.LogEnabled = enableLogs;
    }

    private void OGDatastoreInit()
    {
        try
        {
            OG.Datastore.Init();
            
            // Runs only when Datastore.Init returns without throwing. If Init throws, the game
            // database step is skipped and the error is logged.
            OG.EngineDmz.InitGameDb();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGStatsInit()
    {
        try
        {
            OG.Stats.Init();

            // Both handlers are attached after Init, so if Init throws, neither one is attached.
            // OGGoogleAnalyticsInit later adds another per-minute subscriber.
            OG.Stats.onEverySecondDelegate += OnEverySecond;
            OG.Stats.onEveryMinuteDelegate += OnEveryMinute;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGNativeHelperInit()
    {
        try
        {
            Singleton<OGNativeHelper>.Instance.Init();

            // The store-closed handler is attached only after Init succeeds.
            Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OGNativeAppStore_OnInAppAppStoreClosed;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGRemoteInit()
    {
        try
        {
            // Takes the SKU and the server host name from the key settings. OGCrossSellInit and
            // OGRateUsInit pass the same two values to their services.
            OG.Remote.Init(OGKey.Sku, OGKeyTech.OGServerHostName);

            OG.Remote.onRemoteConfigRefreshedDelegate += OGRemote_OnRemoteConfigRefreshed;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGBackdoorInit()
    {
        try
        {
            // Places the backdoor knob at the bottom left and sets its text to black.
            OG.Backdoor.Init(BackdoorKnobPosition.BottomLeft);
            OG.Backdoor.SetKnobTextColor(Color.black);
            // The authorized handler fills the backdoor with buttons. The show and hide handlers
            // go through ShowPopup and ClosePopup, so game touches stay off while the backdoor is
            // open.
            OG.Backdoor.onBackdoorAuthorizedDelegate += OGBackdoor_OnBackdoorAuthorized;
            OG.Backdoor.onBackdoorShowDelegate += OGBackdoor_OnBackdoorShow;
            OG.Backdoor.onBackdoorHideDelegate += OGBackdoor_OnBackdoorHide;

            // A second subscriber on the same Remote event, next to
            // OGRemote_OnRemoteConfigRefreshed. It passes new config versions to the backdoor.
            OG.Remote.onRemoteConfigRefreshedDelegate += OGBackdoor_OnRemoteConfigRefreshed;

            if (OGKeyTech.IsDebug)
            {
                // Only debug builds make the knob visible here; otherwise it stays as
                // Backdoor.Init left it.
                OG.Backdoor.ShowKnob();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGGoogleAnalyticsInit()
    {
        try
        {
            Singleton<OGGoogleAnalytics>.Instance.Init(OGKeyTech.OGGoogleAnalyticsIOSTrackingId, OGKeyTech.OGGoogleAnalyticsAndroidTrackingId, true, true);
            // Hooks the per-minute tick from Stats, so it relies on OGStatsInit having run earlier
            // in InitPlugins.
            OG.Stats.onEveryMinuteDelegate += OG.EngineDmz.OGAnalytics_OnEveryMinute;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGCrossSellInit()
    {
        try
        {
            // The last argument is 0 in debug builds. Other builds pass the remote
            // OGCrossSellDownloadConfigOnlyAfterXHours value. The "live" literal is passed as it
            // is.
            OG.CrossSell.Init(
                OGKey.Sku,
                OGKeyTech.OGServerHostName,
                "live",
                OGKeyTech.IsDebug ? 0 : OG.Remote.Config.OGCrossSellDownloadConfigOnlyAfterXHours);

            // The ad popup turns game touches off through ShowPopup. The cross button and the tick
            // button both turn them back on through ClosePopup.
            OG.CrossSell.onAdPopupDelegate += OnCrossSellAdPopup;
            OG.CrossSell.onCrossButtonClickedDelegate += OnCrossSellCrossButtonClicked;
            OG.CrossSell.onTickButtonClickedDelegate += OnCrossSellTickButtonClicked;
            OG.CrossSell.onAppInstalledDelegate += OnCrossSellAppInstalled;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGRateUsInit()
    {
        try
        {
            // The four incentive texts are format strings filled with
            // OG.Remote.Config.OGRateUsIncentCoins; for example "Get {0} coins" with 50 becomes
            // "Get 50 coins". A malformed format string makes string.Format throw, which skips
            // Init and the handlers and only logs the error.
            Singleton<OGRateUs>.Instance.Init(
                OGKey.Sku,
                OGKeyTech.IOSAppId,
                OGKeyTech.AndroidPackageName,
                OGKeyTech.OGServerHostName,
                OG.Remote.Config.OGRateUsMaxNumOfFeedbackPrompt,

                OGKeyTech.AskTitleInReview,
                OGKeyTech.AskMessageInReview,
                OGKeyTech.ThankTitleInReview,
                OGKeyTech.ThankMessageInReview,

                OGKeyTech.AskTitleNonIncent,
                OGKeyTech.AskMessageNonIncent,
                OGKeyTech.ThankTitleNonIncent,
                OGKeyTech.ThankMessageNonIncent,

                string.Format(OGKeyTech.AskTitleIncent, OG.Remote.Config.OGRateUsIncentCoins),
                string.Format(OGKeyTech.AskMessageIncent, OG.Remote.Config.OGRateUsIncentCoins),
                string.Format(OGKeyTech.ThankTitleIncent, OG.Remote.Config.OGRateUsIncentCoins),
                string.Format(OGKeyTech.ThankMessageIncent, OG.Remote.Config.OGRateUsIncentCoins));

            // OnRateUsAlertShown turns game touches off; OnRateUsAlertClosed and
            // OnRateUsTutorialClosed decide when they come back on.
            Singleton<OGRateUs>.Instance.onRateUsAlertClosedDelegate += OnRateUsAlertClosed;
            Singleton<OGRateUs>.Instance.onRateUsAlertShownDelegate += OnRateUsAlertShown;
            
            Singleton<OGRateUs>.Instance.onRateUsTutorialClosedDelegate += OnRateUsTutorialClosed;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGIapInit()
    {
        try
        {
            String androidInAppBillingBase64EncodedRSAPublicKey = null;
            List<OGIapProductData> productDataList = null;

            // The sample-project branch builds a fixed two-product list, one consumable and one
            // not, each with a literal price string.
            if (OGEngineDmz.EnableSampleProject)
            {
                androidInAppBillingBase64EncodedRSAPublicKey = "YOUR_ANDROID_IAP_PUBLIC_KEY";
                
                productDataList = new List<OGIapProductData>();

                // Test IAP
                productDataList.Add(new OGIapProductData
                {
                    productId = "samplesku_coin_pack_1",
                    isConsumable = true,
                    priceString = "US$0.99"
                });

                productDataList.Add(new OGIapProductData
                {
                    productId = "samplesku_remove_ad",
                    isConsumable = false,
                    priceString = "US$0.99"
                });
            }
            else
            {
                // Otherwise the key comes from OGKeyTech and the product list from EngineDmz.
                androidInAppBillingBase64EncodedRSAPublicKey = OGKeyTech.OGIapAndroidInAppBillingBase64EncodedRSAPublicKey;
                productDataList = OG.EngineDmz.OGIap_ProductDataList();
            }

            // A null or empty key returns early and logs nothing. Iap then stays uninitialized and
            // gets no purchase or restore handlers.
            if (string.IsNullOrEmpty(androidInAppBillingBase64EncodedRSAPublicKey))
            {
                return;
            }

            // A null or empty product list ends the same way, with no Init call.
            if (productDataList == null || productDataList.Count == 0)
            {
                return;
            }

            OG.Iap.Init(androidInAppBillingBase64EncodedRSAPublicKey, productDataList);
            // Purchase and restore results go to EngineDmz, not to handlers in this class.
            OG.Iap.OnPurchaseProductComplete += OG.EngineDmz.OGIap_OnPurchaseProductComplete;
            OG.Iap.OnRestoreProductComplete += OG.EngineDmz.OGIap_OnRestoreProductComplete;
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGAdMgrInit()
    {
        try
        {
            // The Android enable string comes from remote config and goes straight to
            // OGAdMgr.Init, together with the Bottom and Center positions.
            string androidAdEnableString = OG.Remote.Config.OGAdMgrAndroidAdEnableString;

            Singleton<OGAdMgr>.Instance.Init(androidAdEnableString, AdPosition.Bottom, AdPosition.Center);
            Singleton<OGAdMgr>.Instance.OnBannerClick += OGAdMgr_OnBannerClicked;
            // Interstitial and video show events turn game touches off, and their hide events turn
            // them back on. Video completion goes to EngineDmz.
            Singleton<OGAdMgr>.Instance.OnInterstitialShow += OGAdMgr_OnInterstitialShow;
            Singleton<OGAdMgr>.Instance.OnInterstitialHide += OGAdMgr_OnInterstitialHide;
            Singleton<OGAdMgr>.Instance.OnVideoShow += OGAdMgr_OnVideoShow;
            Singleton<OGAdMgr>.Instance.OnVideoHide += OGAdMgr_OnVideoHide;
            Singleton<OGAdMgr>.Instance.OnVideoComplete += OG.EngineDmz.OGAdMgr_OnVideoComplete;

            // Runs after all handlers are attached, so any events raised by these refresh calls
            // reach them.
            Singleton<OGAdMgr>.Instance.RefreshBannerIfNeeded();
            Singleton<OGAdMgr>.Instance.RefreshRectangleIfNeeded();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGUpgradeInit()
    {
        try
        {
            OG.Upgrade.Init();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    /// <summary>
    /// This helper has no try/catch, unlike the others. An exception here leaves InitPlugins and
    /// skips Geoip, Parse, Appsee, Video and the startup backdoor check.
    /// </summary>
    private void OGFacebookInit()
    {
        String appId = null;
        String appNamespace = null;

        if (OGEngineDmz.EnableSampleProject)
        {
            appId = "YOUR_FACEBOOK_APP_ID";
            appNamespace = "YOUR_FACEBOOK_APP_NAMESPACE";
        }
        else
        {
            appId = OGKeyTech.FacebookAppID;
            appNamespace = OGKeyTech.FacebookAppNamespace;
        }

        OG.Facebook.Init(appId, appNamespace);

        // These lines use plain assignment, not +=, so each replaces any handler the delegate
        // already held. Read and publish logins share one handler.
        OG.Facebook.onReadPermissionLoginCompleteDelegate = OGFacebook_OnLoginComplete;
        OG.Facebook.onPublishPermissionLoginCompleteDelegate = OGFacebook_OnLoginComplete;
        OG.Facebook.onLogoutCompleteDelegate = OGFacebook_OnLogoutComplete;

        OG.Facebook.onScorePostMeCompleteDelegate = OGFacebook_OnScorePostMeComplete;
        OG.Facebook.onScoreGetMeAndFriendsCompleteDelegate = OGFacebook_OnScoreGetMeAndFriendsComplete;
        OG.Facebook.onScoreDeleteMeCompleteDelegate = OGFacebook_OnScoreDeleteMeComplete;

        OG.Facebook.onSendInviteRequestCompleteDelegate = OGFacebook_OnSendInviteRequestComplete;

        OG.Facebook.OnSendAndShareCustomStoryCompleteDelegate = OGFacebook_SendAndShareCustomStory;

        OG.Facebook.onRefreshGiftRequestsCompleteDelegate = OGFacebook_OnRefreshGiftRequestsComplete;
        OG.Facebook.onReceiveGiftCompleteDelegate = OGFacebook_OnReceiveGiftComplete;
        OG.Facebook.onSendGiftRequestCompleteDelegate = OGFacebook_OnSendGiftRequestComplete;

        OG.Facebook.onSendAskforRequestCompleteDelegate = OGFacebook_OnSendAskforRequestComplete;
        OG.Facebook.onReplyAskforRequestCompleteDelegate = OGFacebook_OnReplyAskforRequestComplete;
    }

    private void OGGeoipInit()
    {
        try
        {
            OG.Geoip.Init();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGParseInit()
    {
        try
        {
            Singleton<OGParseAnalytics>.Instance.Init();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }
    
    private void OGAppseeInit()
    {
        try
        {
            // Appsee starts only outside the editor, and only when the chosen key is non-empty.
            // The sample project also sets a fixed user ID.
            if (!Application.isEditor)
            {
                String apiKey = OGEngineDmz.EnableSampleProject ? "YOUR_APPSEE_API_KEY" : OGKeyTech.OGAppseeApiKey;

                if (!string.IsNullOrEmpty(apiKey))
                {
                    Singleton<OGAppsee>.Instance.Init(apiKey);
                    
                    if (OGEngineDmz.EnableSampleProject)
                    {
                        Singleton<OGAppsee>.Instance.SetUserID("Sample");
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    private void OGVideoInit()
    {
        try
        {
            Singleton<OGVideo>.Instance.Init();
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught: " + e.ToString());
        }
    }

    public void ShowPopup()
    {
        // Turns off game touches and hides the banner with no conditions. ClosePopup reverses both
        // steps.
        Singleton<OGEngineDmz>.Instance.DisableAllGameTouches();
        OG.AdMgr.HideBanner();
    }

    public void ClosePopup()
    {
        Singleton<OGEngineDmz>.Instance.EnableAllGameTouches();
        // Unlike the plain hide in ShowPopup, the banner comes back only if the ad manager's own
        // condition and timing checks pass.
        OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
    }

    public void GameScene_GameStart()
    {
        if (enableFPSRecording)
        {
            // Records only when the backdoor has turned the flag on. The recorder's log switch is
            // set here, not in EnableAllLogs.
            Singleton<OGFpsRecorder>.Instance.LogEnabled = true;
            Singleton<OGFpsRecorder>.Instance.BeginRecording();
        }
    }

    public void GameScene_OnGameEnd()
    {
        if (enableFPSRecording)
        {
            // Guarded by the same flag. The Disable Record FPS button already stops recording by
            // itself.
            Singleton<OGFpsRecorder>.Instance.StopRecording();
        }
    }

    // Private

    private void OnEverySecond(int appTimeInSecond)
    {

    }

    private void OnEveryMinute(int appTimeInMinute)
    {

    }

    private void OGNativeAppStore_OnInAppAppStoreClosed()
    {
        
    }

    private void OGRemote_OnRemoteConfigRefreshed(bool isNewVersion)
    {
        
    }
    
    private void OGBackdoor_OnRemoteConfigRefreshed(bool isNewVersion)
    {
        // Forwards the config source and version to the backdoor only when the refresh reports a
        // new version. An unchanged config leaves the backdoor display as it was.
        if (isNewVersion)
        {
            OG.Backdoor.SetRemoteConfigVersion(Singleton<OGRemote>.Instance.Config.ConfigSource, Singleton<OGRemote>.Instance.Config.ConfigVersion);
        }
    }

    private void OGBackdoor_OnBackdoorShow()
    {
        this.ShowPopup();
    }

    private void OGBackdoor_OnBackdoorHide()
    {
        this.ClosePopup();
    }

    private void OGBackdoor_OnBackdoorAuthorized()
    {
        // Runs on each authorization. The ten spacing rows go after every panel that
        // PopulateBackdoorButtons adds.
        PopulateBackdoorButtons();

        for (int i = 0; i < 10; i++)
        {
            OG.Backdoor.AddSpacing();
        }
    }

    private void OnCrossSellAdPopup()
    {
        this.ShowPopup();
    }

    private void OnCrossSellCrossButtonClicked()
    {
        this.ClosePopup();
    }

    private void OnCrossSellTickButtonClicked()
    {
        this.ClosePopup();
    }

    private void OnCrossSellAppInstalled(List<CsApp> newInstalledCsApps)
    {

    }

    private void OnRateUsAlertShown()
    {
        this.ShowPopup();
    }

    private void OnRateUsAlertClosed(bool isYes, bool isIncent)
    {
        // Traced cases: a no answer calls ClosePopup; a yes with an incentive calls the reward
        // hook; a yes without an incentive does neither, so this handler does not turn touches
        // back on for either yes case.
        if (!isYes)
        {
            this.ClosePopup();
        }

        if (isYes && isIncent)
        {
            OG.EngineDmz.OnRateUs_WillRewardIncentive();
        }
    }

    private void OnRateUsTutorialClosed()
    {
        this.ClosePopup();
    }

    private void OGAdMgr_OnBannerClicked()
    {
        // A banner click pauses the game through EngineDmz and does not go through ShowPopup.
        OG.EngineDmz.GoToPauseGame();
    }

    private void OGAdMgr_OnInterstitialShow()
    {
        this.ShowPopup();
    }

    private void OGAdMgr_OnInterstitialHide()
    {
        this.ClosePopup();
    }

    private void OGAdMgr_OnVideoShow()
    {
        this.ShowPopup();
    }

    private void OGAdMgr_OnVideoHide()
    {
        this.ClosePopup();
    }

    private void OGFacebook_OnLoginComplete()
    {
        // This handler and the Facebook handlers below only write logs, and only while Facebook
        // logging is on. They change no state.
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnLoginComplete: IsAppLoggedIn = " + OG.Facebook.IsAppLoggedIn +
                                  ", IsGetReadPermission = " + OG.Facebook.IsGetReadPermission +
                                  ", IsGetPublishPermission = " + OG.Facebook.IsGetPublishPermission);
        }
    }

    private void OGFacebook_OnLogoutComplete()
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnLogoutComplete: IsAppLoggedIn = " + OG.Facebook.IsAppLoggedIn +
                                  ", IsGetReadPermission = " + OG.Facebook.IsGetReadPermission +
                                  ", IsGetPublishPermission = " + OG.Facebook.IsGetPublishPermission);
        }
    }

    private void OGFacebook_OnScorePostMeComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnScorePostMeComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnScoreGetMeAndFriendsComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnScoreGetMeAndFriendsComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnScoreDeleteMeComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnScoreDeleteMeComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_SendAndShareCustomStory(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_SendAndShareCustomStory:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnSendInviteRequestComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnSendInviteRequestComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnRefreshGiftRequestsComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnRefreshGiftRequestsComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnReceiveGiftComplete(List<string> objectIds)
    {
        if (OG.Facebook.LogEnabled)
        {
            // A null or empty list logs one no-gift line. Otherwise the handler logs one line per
            // object ID, looping over an array copy of the list.
            if (objectIds == null || objectIds.Count == 0)
            {
                Debug.Log("OGFacebook_OnReceiveGiftComplete: no gift received");
                return;
            }
            foreach (string gift in objectIds.ToArray())
            {
                Debug.Log("OGFacebook_OnReceiveGiftComplete: gift received objectId = " + gift);
            }
        }
    }

    private void OGFacebook_OnSendGiftRequestComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnSendGiftRequestComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnSendAskforRequestComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnSendAskforRequestComplete:isSuccess = " + isSuccess);
        }
    }

    private void OGFacebook_OnReplyAskforRequestComplete(bool isSuccess)
    {
        if (OG.Facebook.LogEnabled)
        {
            Debug.Log("OGFacebook_OnReplyAskforRequestComplete:isSuccess = " + isSuccess);
        }
    }

    private void PopulateBackdoorButtons()
    {
        // OG Engine Panel

        OG.Backdoor.AddTitle("[ OGStarterKit ]");

        // The FPS buttons capture this instance and switch enableFPSRecording and the on-screen
        // display together. Disable also stops any recording in progress.
        OG.Backdoor.AddButton("Print OGConstant", OGKeyUtil._PrintOGConstant);
        
        OG.Backdoor.AddButton("Enable Record FPS", () => {
            enableFPSRecording = true;
            Singleton<OGFpsRecorder>.Instance.EnableOnScreenDisplay(true);
        });
        
        OG.Backdoor.AddButton("Disable Record FPS", () => {
            enableFPSRecording = false;
            Singleton<OGFpsRecorder>.Instance.EnableOnScreenDisplay(false);
            Singleton<OGFpsRecorder>.Instance.StopRecording();
        });

        // Game Panel

        OG.Backdoor.AddTitle("[ Game Hack ]");

        // Game-specific hack buttons come from EngineDmz, placed between the starter kit title and
        // the engine panels.
        OG.EngineDmz.PopulateGameHackToBackdoor();

        //--------------------------

        // Engine Panel

        OG.Datastore._RegisterBackdoor();
        // Each service adds its own backdoor panel in the order called. The tech services are
        // added only under EnableTech, the same split InitPlugins uses. Stats, Backdoor and Appsee
        // have no call here.
        OG.Remote._RegisterBackdoor();
        OG.NativeHelper._RegisterBackdoor();

        if (OGKey.EnableTech)
        {
            Singleton<OGGoogleAnalytics>.Instance._RegisterBackdoor();
            OG.CrossSell._RegisterBackdoor();
            OG.RateUs._RegisterBackdoor();
            OG.Iap._RegisterBackdoor();
            OG.AdMgr._RegisterBackdoor();
            OG.Upgrade._RegisterBackdoor();

            OG.Facebook._RegisterBackdoor();
            OG.ParseAnalytics._RegisterBackdoor();
            OG.Geoip._RegisterBackdoor();
            OG.Video._RegisterBackdoor();
        }
    }

    public void OGAnalytics_Result_AfterRewardedCharacter(String characterName)
    {
        // Keys are built from the character name; for example "Knight" gives
        // "CharacterShop.RewardCharacter.Knight" and "CharacterShop.Own.Knight". Each key is
        // followed by two fixed strings, the name and the app time in seconds.
        OG.GoogleAnalytics.BasicEventOnlyOnce(
            "CharacterShop.RewardCharacter." + characterName,
            "CharacterShop",
            "RewardCharacter",
            String.Format("{0}", characterName),
            OG.Stats.AppTimeInSeconds);

        OG.GoogleAnalytics.BasicEventOnlyOnce(
            "CharacterShop.Own." + characterName,
            "CharacterShop",
            "Own",
            String.Format("{0}", characterName),
            OG.Stats.AppTimeInSeconds);
    }

    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, String characterName)
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce(
            "CharacterShop.BuyCharacter." + characterName,
            "CharacterShop",
            "BuyCharacter",
            String.Format("{0}", characterName),
            OG.Stats.AppTimeInSeconds);

        // The buy path sends its Own event through BasicEventSplitNTimes with no per-character
        // key. The reward path sends its Own event through BasicEventOnlyOnce with a key.
        OG.GoogleAnalytics.BasicEventSplitNTimes(
            "CharacterShop",
            "Own",
            String.Format("{0}", characterName),
            OG.Stats.AppTimeInSeconds);
    }

    // MonoBehavior

    void OnApplicationPause(bool pauseStatus)
    {
        // On resume, debug builds scan all game objects for missing scripts before the services
        // are told.
        if (pauseStatus)
        {

        }
        else
        {
            // App is resuming now

            if (OGKeyTech.IsDebug)
            {
                OGKeyUtil.FindMissingScriptInAllGameObjects();
            }
        }

        // Every pause and resume reaches the core services. The tech services are told only under
        // EnableTech, the same split InitPlugins uses.
        OG.Datastore._OnApplicationPause(pauseStatus);
        OG.Stats._OnApplicationPause(pauseStatus);
        OG.NativeHelper._OnApplicationPause(pauseStatus);
        OG.Remote._OnApplicationPause(pauseStatus);

        if (OGKey.EnableTech)
        {
            OG.CrossSell._OnApplicationPause(pauseStatus);
            OG.RateUs._OnApplicationPause(pauseStatus);
            OG.AdMgr._OnApplicationPause(pauseStatus);

            OG.Upgrade._OnApplicationPause(pauseStatus);
        }
    }

    //-------------------------------

    // for Utility.InstantiateEnginePrefab

    public GameObject InstantiateEnginePrefab(string prefabName)
    {
        // The 'as' cast gives null when the resource is missing or not a GameObject. That case
        // returns null below.
        GameObject go = Resources.Load(prefabName) as GameObject;
        // Instantiate runs only when the load gave a GameObject. The clone gets Unity's default
        // clone name, which is replaced with prefabName below.
        if (go != null) go = Instantiate(go);

        if (go == null)
        {
            // The message uses {0} twice, so the prefab name appears in both places.
            Debug.LogErrorFormat("[ OGUtil ] Failed to instantiate prefab ({0}), kindly check {0} exist in Resources folder.", prefabName);

            return null;
        }

        go.name = prefabName;

        // =======


        GameObject ogTechnologiesGO = GameObject.Find(OGTechnologiesGameObjectName);

        // GameObject.Find only finds active objects. If no active holder with this name exists, a
        // new one is created, and later calls find and reuse it.
        if (ogTechnologiesGO == null)
        {
            ogTechnologiesGO = new GameObject();
            ogTechnologiesGO.name = OGTechnologiesGameObjectName;
        }

        // SetParent with one argument keeps the clone's world position when it moves under the
        // holder.
        go.transform.SetParent(ogTechnologiesGO.transform);

        return go;
    }
}
