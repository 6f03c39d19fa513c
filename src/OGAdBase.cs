using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the ad networks OGAdMgr creates as its children. A network that does not override a
/// call passes it to its Java side through Jni, which does nothing until the network is initialised.
/// </summary>
public abstract class OGAdBase : MonoBehaviour
{
	protected bool m_isInit = false;

	private AndroidJavaObject m_jo;

	public string AdName { get; set; }
	public bool EnableAd { get; set; }
	public AdPosition BannerAdPosition { get; set; }
	public AdPosition RectangleAdPosition { get; set; }
	public bool HasBanner { get; set; }
	public bool HasRectangle { get; set; }

	/// <summary>
	/// Tablets have a squarer screen (4:3 or 16:10) than phones (16:9 and longer).
	/// </summary>
	public static bool IsTablet
	{
		get {
			float shortSide = Mathf.Min(Screen.width, Screen.height);
			return shortSide > 0 && Mathf.Max(Screen.width, Screen.height) / shortSide < 1.7f;
		}
	}

	/// <summary>
	/// The network's Java object, e.g. com.rentelor.ads.chartboost.OGAdChartboost, made on first use.
	/// </summary>
	protected AndroidJavaObject Jo
	{
		get {
			if(m_jo == null) {
				m_jo = new AndroidJavaObject("com.rentelor.ads." + AdName.Replace("OGAd", string.Empty).ToLower() + "." + AdName);
			}
			return m_jo;
		}
	}

	public abstract void Init();

	public virtual void LoadBanner() { Jni("LoadBanner"); }
	public virtual void ShowBanner() { Jni("ShowBanner"); }
	public virtual void HideBanner() { Jni("HideBanner"); }

	public virtual void LoadRectangle() { Jni("LoadRectangle"); }
	public virtual void ShowRectangle() { Jni("ShowRectangle"); }
	public virtual void HideRectangle() { Jni("HideRectangle"); }

	public virtual bool HasInterstitial { get { return Jni<bool>("HasInterstitial"); } }
	public virtual void LoadInterstitial() { Jni("LoadInterstitial"); }
	public virtual void ShowInterstitial() { Jni("ShowInterstitial"); }

	public virtual bool HasVideo { get { return Jni<bool>("HasVideo"); } }
	public virtual void LoadVideo() { Jni("LoadVideo"); }
	public virtual void ShowVideo() { Jni("ShowVideo"); }

	/// <summary>
	/// Tries the load again after the given wait.
	/// </summary>
	public virtual void OnFailedToReceiveInterstitial(int reloadIntervalInSecs)
	{
		StartCoroutine(LoadAfter(reloadIntervalInSecs, LoadInterstitial));
	}

	public virtual void OnFailedToReceiveVideo(int reloadIntervalInSecs)
	{
		StartCoroutine(LoadAfter(reloadIntervalInSecs, LoadVideo));
	}

	protected virtual void Jni(string methodName, string jsonParams = "\n{}")
	{
		if(!m_isInit) return;
		Jo.Call(methodName, jsonParams);
	}

	protected virtual T Jni<T>(string methodName, string jsonParams = "\n{}")
	{
		if(!m_isInit) return default(T);
		return Jo.Call<T>(methodName, jsonParams);
	}

	private IEnumerator LoadAfter(int seconds, Action load)
	{
		yield return new WaitForSeconds(seconds);
		load();
	}
}
