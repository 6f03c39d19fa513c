/*
 * A singleton implementing IOGAppsee. Init has an empty body, and SetUserID, StartScreen and
 * Update only check m_isInit, then return.
 */
using UnityEngine;

// <summary>
// OGAppsee
// <summary>
public class OGAppsee : Singleton<OGAppsee>, IOGAppsee
{
	private bool m_isInit = false;

	public void Init(string apiKey)
	{
	}

	public void SetUserID(string userID)
	{
		if (!m_isInit)
		{
			return;
		}
	}

	public void StartScreen(string screenName)
	{
		if (!m_isInit)
		{
			return;
		}
	}

	private void Update()
	{
		if (!m_isInit)
		{
			return;
		}
	}
}
