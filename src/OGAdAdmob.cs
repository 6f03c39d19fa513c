/*
 * Wraps Admob banner, rectangle and interstitial ads on Android behind the OGAdBase interface.
 * Every ad event is forwarded to OGAdMgr as a named string through __AdmobAdDelegate. Init builds
 * the banner and rectangle only when their OGKey switches are on, so Load, Show and Hide do
 * nothing for a switched-off placement or before Init. The interstitial is created lazily by
 * LoadInterstitial, not in Init. It is replaced with a fresh object on each reload that does not
 * already hold a loaded ad. Ad unit ids always come from the Android entries of OGKeyTech.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.rentelor.OGAdAdmob;

public class OGAdAdmob : OGAdBase
{
	BannerAd m_banner;
	BannerAd m_rectangle;
	InterstitialAd	m_interstitial;

	public override void Init()
	{	
		if(OGKey.EnableOGAdMgrBanner)
		{
			// Tablets get the 728x90 leaderboard size and other devices the 320x50 banner. The ad
			// is hidden right after creation, so nothing appears until ShowBanner.
			m_banner = new BannerAd(BannerId, OGAdBase.IsTablet ? AdSize.Leaderboard : AdSize.Banner, BannerAdPosition);
			m_banner.Hide();
			// The loaded event passes the network name and a failure passes the error message.
			// Opened and left-application events pass an empty string.
			m_banner.AdLoaded += (object sender, BaseAd.AdLoadedEventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnBannerAdLoaded", e.AdNetworkName);
			};
			m_banner.AdFailedToLoad += (object sender, BaseAd.AdFailedToLoadEventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnBannerFailedToLoad", e.Message);
			};
			m_banner.AdOpened += (object sender, System.EventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnBannerAdOpened", string.Empty);
			};
			m_banner.AdLeftApplication += (object sender, System.EventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnBannerAdLeftApplication", string.Empty);
			};
		}
		
		if(OGKey.EnableOGAdMgrRectangle)
		{
			// The rectangle is always 300x250, with no tablet variant. It follows the same
			// hide-then-wire pattern as the banner but uses its own event names.
			m_rectangle = new BannerAd(RectangleId, AdSize.Rectangle, RectangleAdPosition);
			m_rectangle.Hide();
			m_rectangle.AdLoaded += (object sender, BaseAd.AdLoadedEventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnRectangleAdLoaded", e.AdNetworkName);
			};
			m_rectangle.AdFailedToLoad += (object sender, BaseAd.AdFailedToLoadEventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnRectangleAdFailedToLoad", e.Message);
			};
			m_rectangle.AdOpened += (object sender, System.EventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnRectangleAdOpened", string.Empty);
			};
			m_rectangle.AdLeftApplication += (object sender, System.EventArgs e) => {
				Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnRectangleAdLeftApplication", string.Empty);
			};
		}
	}

	public string BannerId
	{
		get {
			return OGKeyTech.AdmobAndroidBannerId;
		}
	}
	public string RectangleId
	{
		get {
			return OGKeyTech.AdmobAndroidRectangleId;
		}
	}
	public string InterstitialId
	{
		get {
			return OGKeyTech.AdmobAndroidInterstitialId;
		}
	}
	public override void LoadBanner()
	{
		if(m_banner != null) {
			m_banner.Load();	
		}
	}
	public override void ShowBanner()
	{
		if(m_banner != null) {
			m_banner.Show();
		}
	}
	public override void HideBanner()
	{
		if(m_banner != null) {
			m_banner.Hide();
		}
	}

	
	public override void LoadRectangle()
	{
		if(m_rectangle != null) {
			m_rectangle.Load();	
		}
	}
	public override void ShowRectangle()
	{
		if(m_rectangle != null) {
			m_rectangle.Show();
		}
	}	
	public override void HideRectangle()
	{
		if(m_rectangle != null) {
			m_rectangle.Hide();
		}
	}	
	
	/// <summary>
	/// Returns false until LoadInterstitial has created an object; after that it asks the native ad
	/// each time.
	/// </summary>
	public override bool HasInterstitial {
		get {
			if(m_interstitial == null) {
				return false;
			}
			return m_interstitial.IsLoaded();
		}
	}
	public override void LoadInterstitial()
		{
		// An already loaded ad is reused. OGAdMgr is told at once, with an empty network name
		// instead of the real one, and no new request is made.
		if(m_interstitial != null && m_interstitial.IsLoaded()) {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdLoaded", string.Empty);
			return;
		}
		// The old native interstitial is removed before being replaced, so this wrapper never
		// holds two at once.
		if(m_interstitial != null) {
			m_interstitial.Remove();
			m_interstitial = null;
		}
		// Handlers are attached before Load, so a result reported during loading still reaches
		// OGAdMgr.
		m_interstitial = new InterstitialAd(InterstitialId);
		m_interstitial.AdLoaded += (object sender, BaseAd.AdLoadedEventArgs e) => {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdLoaded", e.AdNetworkName);
		};
		m_interstitial.AdFailedToLoad += (object sender, BaseAd.AdFailedToLoadEventArgs e) => {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdFailedToLoad", e.Message);
		};
		m_interstitial.AdOpened += (object sender, System.EventArgs e) => {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdOpened", string.Empty);
		};
		// Only the interstitial subscribes to AdClosed; the banner and rectangle never report a
		// close.
		m_interstitial.AdClosed += (object sender, System.EventArgs e) => {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdClosed", string.Empty);
		};
		m_interstitial.AdLeftApplication += (object sender, System.EventArgs e) => {
			Singleton<OGAdMgr>.Instance.__AdmobAdDelegate("OnInterstitialAdLeftApplication", string.Empty);
		};
		
		m_interstitial.Load();
	}
	public override void ShowInterstitial()
	{
		// This does not check IsLoaded; HasInterstitial is the way to know a loaded ad exists.
		if(m_interstitial != null) {
			m_interstitial.Show();
		}
	}
}
