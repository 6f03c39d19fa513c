/*
 * Drives one native Android banner through JNI; the constructor creates it and hands it the shared
 * callback listener. Every constructed banner is added to the static AdList. It leaves the list
 * only through Remove, so hidden banners stay listed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.rentelor.OGAdAdmob
{
	public class BannerAd : BaseAd
	{
		//
		// Constructor and Public Methods
		//
		private bool m_isTest;
		private AdPosition m_adPosition = AdPosition.Bottom;

		public BannerAd(string adUnitId, AdSize adSize, AdPosition adPosition, bool isTest = false)
		{
			AdList.Add(this);
			this.m_isTest = isTest;
			m_adPosition = adPosition;
			m_androidRef = new AndroidJavaObject("com.rentelor.ads.admob.BannerAd");			
			// The position enum is sent as its integer value, so its order has to match the native
			// side.
			m_androidRef.Call("Create", adUnitId, adSize.Width, adSize.Height, (int)adPosition);									
			m_androidRef.Call("SetCallbacks", m_androidAdListener);
		}

		public void Load()
		{
			m_androidRef.Call("Load");
		}

		public void Show()
		{		
			m_androidRef.Call("Show");
		}

		public void Hide()
		{			
			m_androidRef.Call("Hide");
		}

		public void Remove()
		{			
			m_androidRef.Call("Remove");
			// Also drops the wrapper from AdList; Hide alone keeps it there.
			AdList.Remove(this);
		}

		//
		//	Public static property 
		//
		private static List<BannerAd> s_adList = null;
		public static List<BannerAd> AdList
		{
			get {
				// The list is created on first access, not at class load.
				if(s_adList == null) {
					s_adList = new List<BannerAd>();
				}
				return s_adList;
			}
		}

		public bool isTest
		{
			get {
				return m_isTest;
			}
		}

		public AdPosition AdPosition {
			get {
				return m_adPosition;
			}
		}

	}
}
