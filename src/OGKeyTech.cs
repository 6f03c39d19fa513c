/*
 * Holds the build-time settings: debug switches, app versions and store ids, ad network ids,
 * analytics and service keys, and dialog texts for rating and upgrade prompts. It also holds retry
 * intervals and the iOS post-process framework and library lists. Android values are the active
 * ones, because BundleId, AppVersion and BuildNumber copy the Android fields. The iOS version
 * fields feed only iOS-specific strings such as the App Store links. Every field except isPortrait
 * is readonly and fixed once the class initializes.
 */
using UnityEngine;
using System.Collections.Generic;

public class OGKeyTech
{
	public static readonly bool IsDebug = false;
	public static readonly bool OpenBackdoorOnStartup = false;
	public static readonly bool IgnoreIOSInReviewFlag = false;

	public static readonly bool SimulateWeakInternet = false;

	/// <summary>
	/// Turned into DeepLinkSchemeIOS9Index below through OGUtil.PadZero with a width argument of 4.
	/// </summary>
	public static readonly int DeepLinkSchemeIndex = 0;

	public static readonly string IOSAppVersion = "1.0";
	public static readonly int IOSBuildNumber = 2;
	public static readonly string IOSAppId = "Not_yet_set";

	public static readonly string AndroidAppVersion = "1.0";
	public static readonly int AndroidBuildNumber = 1;
	/// <summary>
	/// Built from OGKey.Sku at class initialization; for example, a Sku of "runner" gives
	/// "com.rentelor.runner".
	/// </summary>
	public static readonly string AndroidPackageName = "com.rentelor." + OGKey.Sku;

	public static readonly string AdmobIOSBannerId = string.Empty;
	public static readonly string AdmobIOSRectangleId = string.Empty;
	public static readonly string AdmobIOSInterstitialId = string.Empty;

	public static readonly string OGGoogleAnalyticsIOSTrackingId = string.Empty;

	public static readonly string AdmobAndroidBannerId = string.Empty;
	public static readonly string AdmobAndroidRectangleId = string.Empty;
	public static readonly string AdmobAndroidInterstitialId = string.Empty;

	public static readonly string OGGoogleAnalyticsAndroidTrackingId = "YOUR_GA_TRACKING_ID";

	public static readonly string ChartboostIOSAppId = string.Empty;
	public static readonly string ChartboostIOSSignature = string.Empty;
	public static readonly string ChartboostAndroidAppId = string.Empty;
	public static readonly string ChartboostAndroidSignature = string.Empty;

	public static readonly string OGAdUnityIOSVideoId = string.Empty;
	public static readonly string OGAdUnityAndroidVideoId = "YOUR_UNITY_ADS_GAME_ID";

	public static readonly string OGGeoipUserId = "YOUR_GEOIP_USER_ID";
	public static readonly string OGGeoipLicenseKey = "YOUR_GEOIP_LICENSE_KEY";

	public static readonly string OGAppseeApiKey = string.Empty;

	public static readonly string OGNativeShareUrl = "http://Yozio-SuperLink-Here";

	public static readonly string AskTitleInReview = "Love This Game?";	
	public static readonly string AskMessageInReview = "Rate us, please?  :)";
	public static readonly string ThankTitleInReview = "Greatly Appreciated!";
	public static readonly string ThankMessageInReview = "Thank you for your kind rating!";

	public static readonly string AskTitleNonIncent = "Love This Game?";
	public static readonly string AskMessageNonIncent = "Rate us 5★, please?  :)";
	public static readonly string ThankTitleNonIncent = "Greatly Appreciated!";
	public static readonly string ThankMessageNonIncent = "Thank you for your kind rating!";

	public static readonly string AskTitleIncent = "One Time Offer";
	/// <summary>
	/// {0} is a composite format item. With string.Format and an argument of 50 it reads "Rate Us
	/// 5★ and get 50 FREE coins instantly!".
	/// </summary>
	public static readonly string AskMessageIncent = "Rate Us 5★ and get {0} FREE coins instantly!\n\nOffer limited to this prompt only";					
	/// <summary>
	/// The thank-you title and message use the same {0} slot, so they take the same coin argument.
	/// </summary>
	public static readonly string ThankTitleIncent = "{0} Free Coins";
	public static readonly string ThankMessageIncent = "Thank you for your kind rating! We have added {0} free coins for you.";

	public static readonly string FeedbackPrefillMessage = "This game should've ...";

	public static readonly string OptionUpgradeTitle = "New Version Available";
	public static readonly string OptionUpgradeMessage = "A new version is available for download. Update now?";
	public static readonly string OptionUpgradePositiveButton = "Go to Store";
	public static readonly string OptionUpgradeNegativeButton = "No";

	public static readonly string CompulsoryUpgradeTitle = "New Version Available";
	public static readonly string CompulsoryUpgradeMessage = "There is a new version available. Please update from app store.";
	public static readonly string CompulsoryUpgradePositiveButton = "Go to Store";

	public static readonly string OGIapAndroidInAppBillingBase64EncodedRSAPublicKey = string.Empty;

	public static readonly string  FacebookAppID = string.Empty;
	public static readonly string  FacebookAppNamespace = string.Empty;

	public static readonly string  OGParseApplicationID = "YOUR_PARSE_APPLICATION_ID";
	public static readonly string  OGParseDotnetKey = "YOUR_PARSE_DOTNET_KEY";

	public static readonly string OGServerApiKey = "YOUR_SERVER_API_KEY";

	/// <summary>
	/// Both intervals are in seconds, as their names state.
	/// </summary>
	public static readonly int InterstitialFailReloadTimeIntervalInSecs = 40;
	public static readonly int VideoFailReloadTimeIntervalInSecs = 40;

	public static readonly string OGServerHostName = "https://game-server.example";	

	/// <summary>
	/// Static readonly initializers run in declaration order, so BundleId and the links below can
	/// read AndroidPackageName and IOSAppId only because those are declared above. Moving a source
	/// field below its user would make BundleId null and drop the id from the concatenated links,
	/// since + treats null as empty.
	/// </summary>
	public static readonly string BundleId = AndroidPackageName;

	/// <summary>
	/// Joined with no separators; for example, a Sku of "runner" gives "comrentelorrunner".
	/// </summary>
	public static readonly string DeepLinkScheme = "com" + "rentelor" + OGKey.Sku;
	public static readonly string DeepLinkSchemeIOS9Index = "com" + "rentelor" + OGUtil.PadZero(DeepLinkSchemeIndex, 4);
	public static readonly int GameFps = 60;

	/// <summary>
	/// These take the Android values, so IOSAppVersion and IOSBuildNumber do not feed them.
	/// </summary>
	public static readonly string AppVersion = AndroidAppVersion;
	public static readonly int BuildNumber = AndroidBuildNumber;

	/// <summary>
	/// The only field that can be reassigned. The readonly arrays and lists below can still have
	/// their elements changed.
	/// </summary>
	public static bool isPortrait = true;

	/// <summary>
	/// Ascending level thresholds, spaced by 5 up to 50 and then by 50 up to 200.
	/// </summary>
	public static readonly int[] OGAnalyticsEndlessLevelIntervals = {5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 100, 150, 200};

	public static readonly string[] OGAnalyticsResourceCurrencies = { "Coin", "Character", "CrossSellApp", "Minute" };
	public static readonly string[] OGAnalyticsResourceItemTypes = { "CoinEarn", "CoinSpent", "CharacterBuy", "CharacterReward", "AppCrossed", "AppTimeInMins" };
	
	/// <summary>
	/// Ascending minute thresholds from 1 minute to 1200 (20 hours); the demo list below holds the
	/// same values.
	/// </summary>
	public static readonly List<int> OGAnalyticsTuningIntervalsInMinutes = new List<int>(new int[] { 1, 3, 5, 10, 15, 20, 25, 30, 60, 120, 180, 240, 300, 600, 1200 });
	/// <summary>
	/// Twenty labels, v01 to v20; RemoteConfigTech.OGAnalyticsABTestVersion defaults to the first.
	/// </summary>
	public static readonly string[] OGAnalyticsCustomDimension01 = { "v01", "v02", "v03", "v04", "v05", "v06", "v07", "v08", "v09", "v10",
																	"v11", "v12", "v13", "v14", "v15", "v16", "v17", "v18", "v19", "v20" };

	public static readonly List<int> DemoGameAnalyticsTuningIntervalsInMinutes = new List<int>(new int[] { 1, 3, 5, 10, 15, 20, 25, 30, 60, 120, 180, 240, 300, 600, 1200 });

	/// <summary>
	/// Each entry carries its own leading comma, so the joined string starts with a comma.
	/// Splitting it on ',' yields an empty first element.
	/// </summary>
	public static readonly string OGPostprocessFrameworks =	",AdSupport.framework" + 
		                                         		 	",AudioToolbox.framework" +
															",AVFoundation.framework" +
															",CoreLocation.framework" +
															",CoreTelephony.framework" +
															",EventKit.framework" +
															",EventKitUI.framework" +
															",MediaPlayer.framework" +
															",MessageUI.framework" +
															",Security.framework" +
															",Social.framework" +
															",StoreKit.framework" +
															",SystemConfiguration.framework" +
															",AdSupport.framework" +
															",StoreKit.framework" +
															",CoreTelephony.framework" +
															",AdSupport.framework" +
															",CoreData.framework" +
															",SystemConfiguration.framework";

	/// <summary>
	/// Same leading-comma format as the framework list.
	/// </summary>
	public static readonly string OGPostprocessLibs = 	",libsqlite3.0.dylib" +
    													",libz.dylib" +
    													",libxml2.dylib" +
    													",libz.dylib" +
    													",libsqlite3.dylib";

	/// <summary>
	/// The web and device links differ only in scheme: https opens a browser and itms-apps opens
	/// the App Store app.
	/// </summary>
	public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";
	public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";
	public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id=" + BundleId;
	public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id=" + BundleId;
}
