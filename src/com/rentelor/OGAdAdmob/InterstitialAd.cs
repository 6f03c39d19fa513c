/*
 * Drives one native Android interstitial through JNI, creating it with the ad unit id and
 * attaching the shared callback proxy in the constructor. Unlike BannerAd it keeps no static list.
 * IsLoaded asks the native side on every call.
 */
using UnityEngine;

namespace com.rentelor.OGAdAdmob
{
	public class InterstitialAd :  BaseAd 
	{
		public InterstitialAd(string adUnitId)
		{
			m_androidRef = new AndroidJavaObject("com.rentelor.ads.admob.InterstitialAd");
			m_androidRef.Call("Create", adUnitId);
			m_androidRef.Call("SetCallbacks", m_androidAdListener);
		}
		
		public void Load()
		{
			m_androidRef.Call("Load");
		}
		
		public bool IsLoaded()
		{
			return m_androidRef.Call<bool>("IsLoaded");
		}
		
		public void Show()
		{		
			m_androidRef.Call("Show");
		}

		public void Remove()
		{			
			m_androidRef.Call("Remove");
		}

	}
}
