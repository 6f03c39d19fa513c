/// <summary>
/// Holds remotely adjustable settings with their local defaults. Several settings are brace-wrapped
/// strings, such as timing lists in seconds or ad network names, which are parsed elsewhere. The
/// XmlIgnore attribute targets XmlSerializer, which writes public fields and read/write properties.
/// The getter-only InReview and the ignored OGAnalyticsABTestVersion are therefore not written.
/// </summary>
public class RemoteConfigTech {

	public string 	Sku							= OGKey.Sku;
	public string 	ConfigSource				= "local";

	public int 	ConfigVersion				= 0;
	public bool	IOSInReview					= false;
	public bool	AndroidInReview				= false;
	/// <summary>
	/// Returns only AndroidInReview; IOSInReview has no effect on it.
	/// </summary>
	public bool	InReview			 
	{
		get {
			return AndroidInReview;
		}
	}

	public string	CurrentInReviewIOSAppVersion			= OGKeyTech.IOSAppVersion;		// iOS Strike Back feature, default to APP_VERSION
	public int		OGRemoteConfigRefreshRateInHours		= 4;			// 4 hours
	
	public int		OGRateUsIncentCoins						= 0;

	/// <summary>
	/// Same braced-seconds format as the rate-us timing strings below, with each list ending in -1.
	/// </summary>
	public string	OGCrossSellShowTimingString				= "{120,120,-1}";
	public int		OGCrossSellDownloadConfigOnlyAfterXHours   = 4;

	public string	OGRateUsShowTimingString				= "{300,900,-1}";		// 5 minutes in-level, (5+15) minutes at home interstital
	public string	OGRateUsInReviewShowTimingString		= "{3600,-1}";
	public int 		OGRateUsMaxNumOfFeedbackPrompt			= 1;
	public int 		OGRateUsIncentPromptMinimumHighscore		= 20;
	/// <summary>
	/// Expressed as a fraction, so 0.75 means 75 percent.
	/// </summary>
	public float 	OGRateUsIncentPromptMinimumHighScorePercent	= 0.75f;

	public string	OGAdMgrIOSAdEnableString				= "{}";
	/// <summary>
	/// By default only OGAdUnity is named, for Android ads and video. The iOS list and the banner
	/// and interstitial orders are empty braces.
	/// </summary>
	public string	OGAdMgrAndroidAdEnableString			= "{OGAdUnity}";
	
	public string	OGAdMgrBannerShowTimingString			= "{60,0,-1}";
	public string	OGAdMgrBannerOrderString				= "{}";
	public int		OGAdMgrBannerAutoRefreshIntervalInSeconds = 45;
	
	public string	OGAdMgrInterstitialShowTimingString		= "{60,60,-1}";
	public string	OGAdMgrInterstitialOrderString			= "{}";
	
	public string	OGAdMgrVideoOrderString					= "{OGAdUnity}";
	public int		OGAdMgrVideoAdIncentCoins				= 0;

	public int		OGFacebookRequestMeGapInHours			= 4;		// default to 4 hours gap between requesting android info
	public int		OGFacebookNumOfFriendsRequest			= 2000;	
	public int		OGFacebookNumOfAppRequest				= 100;
	
	public bool		OGParseEnable							= false;
	public float	OGParseSamplingProbability 				= 1.0f;
	
	public string	OGUpgradeIOSLatestAppVersion			= "1.0";
	public string	OGUpgradeAndroidLatestAppVersion		= "1.0";
	public string	OGUpgradeIOSCompulsoryUpgradeAppVersion	= "{}";
	public string	OGUpgradeAndroidCompulsoryUpgradeAppVersion	= "{}";

	public bool		OGVideoEnable							= false;
	public float	OGVideoProbability						= 1.0f;
	public float	OGVideoCacheSizeInMbyte					= 50f;

	/// <summary>
	/// Ignored by XmlSerializer, so a loaded XML config cannot change it. It stays at v01, the
	/// first entry of OGKeyTech.OGAnalyticsCustomDimension01.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public string 	OGAnalyticsABTestVersion				= "v01";
}	
