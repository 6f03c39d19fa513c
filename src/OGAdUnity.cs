/*
 * Shows Unity Ads rewarded videos from the "rewardedVideo" placement and reports progress to
 * OGAdMgr as event names through __UnityDelegate. Init marks itself initialized even in the
 * editor. HasVideo and ShowVideo return early there, so no video is shown in the editor.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class OGAdUnity : OGAdBase
{	
	public string AppId
	{
		get {
			return OGKeyTech.OGAdUnityAndroidVideoId;
		}
	}

	public override void Init()
	{	
		if(m_isInit) return;
		m_isInit = true;
		
		// m_isInit is already set, so a second Init call in the editor also exits early.
		if(Application.isEditor) return;
		
		Advertisement.debugLevel = Advertisement.DebugLevel.None;
		
		Advertisement.Initialize(AppId, false);
	}
	
	public override bool HasVideo
	{
		get {
			if(!m_isInit) return false;
			if(Application.isEditor) return false;
			return Advertisement.IsReady("rewardedVideo");						
		}
	}

	public override void ShowVideo()
	{
		if(!m_isInit) return;
		if(Application.isEditor) return;
		if (!Advertisement.IsReady("rewardedVideo")) return;

		ShowOptions options = new ShowOptions
		{
			resultCallback = HandleShowResult
		};
		Advertisement.Show("rewardedVideo", options);

		// The opened event is sent right after Show is requested, not from an SDK callback.
		OG.AdMgr.__UnityDelegate("OnVideoAdOpened", string.Empty);
	}

	private void HandleShowResult (ShowResult result)
	{
		switch(result) {
		case ShowResult.Finished:
			OG.AdMgr.__UnityDelegate("OnVideoAdCompleteWithReward", string.Empty);
			break;
		case ShowResult.Skipped:
			OG.AdMgr.__UnityDelegate("OnVideoAd Skipped", string.Empty);
			break;
		case ShowResult.Failed:
			OG.AdMgr.__UnityDelegate("OnVideoAd Failed", string.Empty);
			break;
		}
		
		// Closed follows every result, so OGAdMgr gets one outcome event and then OnVideoAdClosed.
		// The reward event comes only for Finished.
		OG.AdMgr.__UnityDelegate("OnVideoAdClosed", string.Empty);
	}
}
