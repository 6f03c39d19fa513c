/*
 * Holds the app's fixed identity strings and feature switches as static readonly values, read-only
 * after type initialization. They extend the shared settings inherited from OGKeyTech.
 */
using UnityEngine;

public class OGKey : OGKeyTech {

	public readonly static string Sku = "thinkharder";
	public readonly static string AppShortNameOnDevice = "Tricky Test 2™";
	public readonly static string AppStoreTitle = "Tricky Test 2™";
	public readonly static bool EnableTech = true;

	public readonly static bool EnableOGRateUs = false;
	public readonly static bool EnableOGCrossSell = false;
	public readonly static bool EnableOGFacebook = false;
	public readonly static bool EnableOGAdMgrBanner = false;
	public readonly static bool EnableOGAdMgrVideo = true;
    public readonly static bool EnableOGAdMgrRectangle = false;
	public readonly static bool EnableOGIap = false;
	public readonly static bool EnableTechLogs = false;
	public readonly static bool EnableGameLogs = false;

	// Splash
	public readonly static string SystemFontResourcePath = "Font/SystemFont";
	public readonly static float  SystemFontScaleMultipler = 1.0F;

	/// <summary>
	/// Left unassigned, so it holds the default value of SplashVersion.
	/// </summary>
	public readonly static SplashVersion SplashVersion;

	public readonly static string OGNativeShareMessage = "Think you can do better? Download now! #Games";
	
	public OGKey() : base() { }

}
