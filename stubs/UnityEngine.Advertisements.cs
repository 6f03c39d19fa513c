// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; a shown video plays to the end on the next frame.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed, Skipped, Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public enum DebugLevel
		{
			None
		}

		static AdPlayer s_player;

		public static DebugLevel debugLevel { get; set; }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			isInitialized = true;
		}

		public static bool IsReady(string zoneId = null)
		{
			return isInitialized;
		}

		/// <summary>
		/// Plays the video (a device line says so) and reports Finished to resultCallback on the next
		/// frame; Failed when Initialize was never called.
		/// </summary>
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			StandIn.Device("ad video \"" + zoneId + "\" " + (isInitialized ? "played to the end" : "failed: ads not initialised"));
			if (s_player == null)
			{
				GameObject go = new GameObject("~UnityAds");
				Object.DontDestroyOnLoad(go);
				s_player = go.AddComponent<AdPlayer>();
			}
			s_player.StartCoroutine(Report(options, result));
		}

		static IEnumerator Report(ShowOptions options, ShowResult result)
		{
			yield return null;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}

	/// <summary>Hidden object that runs the ad coroutines.</summary>
	internal class AdPlayer : MonoBehaviour
	{
	}
}
