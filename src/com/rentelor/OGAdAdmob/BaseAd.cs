/*
 * Base for the Admob wrappers, turning native Java callbacks into C# events. The constructor
 * creates an AndroidAdListener proxy bound to this object, which subclasses pass to their native
 * ad through SetCallbacks. Each proxy callback calls the matching protected Fire method, which
 * raises the event. Subclasses create m_androidRef themselves.
 */
using System;
using UnityEngine;

namespace com.rentelor.OGAdAdmob
{
	public class BaseAd
	{
		//
		// Public C# Events and Event Args
		//
		public event EventHandler<AdLoadedEventArgs>  AdLoaded  = delegate {};
		/// <summary>
		/// Like AdLoaded above, every event starts with an empty handler, so raising it with no
		/// subscribers does not throw.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad = delegate {};
		public event EventHandler AdOpened = delegate {};
		public event EventHandler AdClosed = delegate {};
		public event EventHandler AdLeftApplication = delegate {};		
		
		public class AdLoadedEventArgs : EventArgs
		{
			public string AdNetworkName { get; set; }
		}

		public class AdFailedToLoadEventArgs : EventArgs
		{
			public string Message { get; set; }
		}

		//
		// Constructor
		//
		public BaseAd() 
		{
			m_androidAdListener = new AndroidAdListener(this);
		}

		//
		// Public methods
		//

		private string m_adNetworkName = string.Empty;
		public string AdNetworkName {
			get {
				return m_adNetworkName;
			}
		}



		//
		// C# events fired by C# implementation class, add's information about the ad
		// and then bubbles them up over to unity.
		//
		protected void FireAdLoaded(string adNetworkName)
		{
			// Stored before the event fires, so a handler reading AdNetworkName sees the new name.
			// It keeps that value until the next load.
			m_adNetworkName = adNetworkName;

			var args = new AdLoadedEventArgs();
			args.AdNetworkName = m_adNetworkName;
			AdLoaded(this, args);

		}

		protected void FireAdFailedToLoad (string message)
		{
			var args = new AdFailedToLoadEventArgs();
			args.Message = message;
			AdFailedToLoad(this, args);
		}
		protected void FireAdOpened ()
		{
			AdOpened(this, EventArgs.Empty);
		}
		protected void FireAdClosed ()
		{
			AdClosed(this, EventArgs.Empty);
		}
		protected void FireAdLeftApplication ()
		{
			AdLeftApplication(this, EventArgs.Empty);
		}

		/// <summary>
		/// Not set here; each subclass assigns its own native object.
		/// </summary>
		protected AndroidJavaObject m_androidRef;


		//
		// Implementation of the Java native methods. 
		// maps Java to C# 

		protected class AndroidAdListener : AndroidJavaProxy
		{

			private BaseAd m_unityRef;
			
			//
			// Constructor
			//
			public AndroidAdListener(BaseAd unityRef) : 
				base("com.rentelor.ads.admob.AndroidAdListener")
			{
				m_unityRef = unityRef;
			}
			
			//
			// Callbacks
			//			
			private void AdLoadedCallback(string adNetworkName) 
			{
				// AndroidJavaProxy routes Java interface calls to these private methods by name.
				// They must keep the Java method names even though no C# code calls them.
				m_unityRef.FireAdLoaded(adNetworkName);
			}

			private void AdFailedToLoadCallback(string errorReason)
			{ 
				m_unityRef.FireAdFailedToLoad(errorReason);
			}

			private void AdOpenedCallback()  
			{ 
				m_unityRef.FireAdOpened(); 
			}
			private void AdClosedCallback()  
			{ 
				m_unityRef.FireAdClosed(); 
			}
			private void AdLeftApplicationCallback() 
			{ 
				m_unityRef.FireAdLeftApplication(); 
			}
			

		}
		
		/// <summary>
		/// Set in BaseAd's constructor, which runs before any subclass constructor, so subclasses
		/// can already pass it to SetCallbacks.
		/// </summary>
		protected AndroidAdListener m_androidAdListener;

	}
}
