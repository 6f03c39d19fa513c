/// <summary>
/// Ad manager contract: Init takes a remote enable string and the banner and rectangle placements.
/// Callers then show, hide or refresh each of those ads, try an interstitial that returns a bool,
/// check for and play video, and assign click, show, hide and completion callbacks.
/// </summary>
public interface IOGAdMgr
{
	bool IsShowingBannerAd {get;}
	bool IsShowingRectangle {get;}
	
	void Init(string remoteEnableString, AdPosition bannerAdPosition, AdPosition rectangleAdPosition);

	void ShowBannerIfConditionsAndTimingOk();
	void HideBanner();
	void RefreshBannerIfNeeded();

	void ShowRectangleIfConditionsAndTimingOk();
	void HideRectangle();
	void RefreshRectangleIfNeeded();

	bool ShowInterstitialIfConditionsAndTimingOk();

	bool HasVideo();
	void ShowVideo();

	void DisableBannerAndInterstitial();

	OGAdMgrDelegate OnBannerClick {get; set;}
	OGAdMgrDelegate OnInterstitialShow {get; set;}
	OGAdMgrDelegate OnInterstitialHide {get; set;}
	OGAdMgrDelegate OnVideoShow {get; set;}
	OGAdMgrDelegate OnVideoHide {get; set;}
	OGAdMgrDelegate OnVideoComplete {get; set;}
}
