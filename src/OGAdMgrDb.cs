/// <summary>
/// Persisted ad state. Set once banners and interstitials are turned off (a "remove ads"
/// purchase); it then stays set on later launches.
/// </summary>
[System.Serializable]
public class OGAdMgrDb
{
	public bool isDisableBannerAndInterstitial = false;
}
