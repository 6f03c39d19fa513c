/*
 * Drives a Chartboost Android plugin through calls on the Jo object from OGAdBase, passing
 * parameters as JSON strings. Init sends the app id and signature once, and every Jni call before
 * that is ignored. Update forwards the Escape key, which Unity raises for the Android back button.
 * _OnApplicationPause relays pause and resume.
 */
using UnityEngine;

using System.Collections.Generic;
using OGAdMgr_MiniJSON;

public class OGAdChartboost : OGAdBase
{
	public string AppId
	{
		get {
			return OGKeyTech.ChartboostAndroidAppId;
		}
	}

	public string Signature
	{
		get {
			return OGKeyTech.ChartboostAndroidSignature;
		}
	}

	public override void Init()
	{	
		if(m_isInit) return;
		m_isInit = true;
		
		// Serialized by MiniJSON to an object holding appId and signature.
		var p = new Dictionary<string, string>();
		p.Add("appId", AppId);
		p.Add("signature", Signature);
					
		Jni("Init", Json.Serialize(p));
	}

	protected override void Jni(string methodName, string jsonParams = "\n{}")
	{
		if(!m_isInit) return;
		Jo.Call(methodName, jsonParams);
	}
	protected override T Jni<T> (string methodName, string jsonParams = "\n{}")
	{
		// Only bool results are handled, and before Init the answer is false. Any other T is
		// answered with null cast to T.
		if(typeof(T) == typeof(System.Boolean)) {
			if(!m_isInit) return (T)(object)false;
			return (T)(object)(Jo.Call<bool>(methodName, jsonParams));
		}

		return (T)(object)null;
	}
	

	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(OnBackPressed()) return;
		}
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		// Skipped in the editor, where there is no Android side, and before Init has run.
		if(!Application.isEditor && m_isInit) {
			if (pauseStatus) {
				Jni("OnPause", "\n{}");
			} else {
				Jni("OnResume", "\n{}");
			}
		}
	}

	bool OnBackPressed()
	{
		bool handled = false;
		if (!Application.isEditor && m_isInit)
		{
			handled = this.Jni<bool>("OnBackPressed", "\n{}");
		}
		return handled;
	}

}
