/*
 * Gathers the client-side modules behind one static facade, so callers write OG.Remote or OG.AdMgr
 * instead of Singleton<T>.Instance. Each field copies Singleton<T>.Instance once, during OG's
 * static initialization. Later reads return that stored reference and do not ask Singleton again.
 */
using UnityEngine;

public static class OG {
	// client side modules:
	public static OGDatastore	Datastore	= Singleton<OGDatastore>.Instance;
	public static OGRemote  	Remote		= Singleton<OGRemote>.Instance;
	public static OGStats		Stats		= Singleton<OGStats>.Instance;

	public static OGNativeHelper	NativeHelper	= Singleton<OGNativeHelper>.Instance;
	public static OGBackdoor		Backdoor		= Singleton<OGBackdoor>.Instance;

	public static OGGoogleAnalytics GoogleAnalytics = Singleton<OGGoogleAnalytics>.Instance;

	public static OGCrossSell	CrossSell	= Singleton<OGCrossSell>.Instance;
	public static OGRateUs RateUs = Singleton<OGRateUs>.Instance;

	public static OGIap Iap = Singleton<OGIap>.Instance;
	public static OGAdMgr	AdMgr	= Singleton<OGAdMgr>.Instance;
	public static OGUpgrade Upgrade = Singleton<OGUpgrade>.Instance;

	public static OGFacebook Facebook = Singleton<OGFacebook>.Instance;
	public static OGGeoip Geoip = Singleton<OGGeoip>.Instance;
	public static OGParseAnalytics ParseAnalytics = Singleton<OGParseAnalytics>.Instance;
	
	public static OGAppsee Appsee = Singleton<OGAppsee>.Instance;
	public static OGVideo Video = Singleton<OGVideo>.Instance;

	public static OGEngine Engine = Singleton<OGEngine>.Instance;
	public static OGEngineDmz EngineDmz = Singleton<OGEngineDmz>.Instance;

}
