using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Remote tuning. Config starts from the RemoteConfigTech defaults (ConfigSource "local") and is
/// replaced by the config the OG server returns as XML for the sku; a failed refresh keeps the
/// config in use. Refreshes run at Init, then every OGRemoteConfigRefreshRateInHours, and on a
/// return from the background once that period has passed.
/// </summary>
public class OGRemote : Singleton<OGRemote>
{
	public delegate void OnRemoteConfigRefreshedDelegate(bool isNewVersion);

	public const string LocalConfigSource = "local";
	public const string RemoteConfigSource = "remote";

	/// <summary>
	/// Called after each config received from the server; isNewVersion is true when its
	/// ConfigVersion differs from the one in use, or when the defaults were in use.
	/// </summary>
	public OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate;

	private RemoteConfig m_config = new RemoteConfig();
	private string m_sku;
	private string m_serverHostName;
	private DateTime m_lastRefreshTime;

	public bool LogEnabled { get; set; }

	public RemoteConfig Config
	{
		get { return m_config; }
	}

	public void Init(string sku, string serverHostName)
	{
		m_sku = sku;
		m_serverHostName = serverHostName;

		StartCoroutine("RefreshLoop");
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && m_serverHostName != null &&
			(DateTime.UtcNow - m_lastRefreshTime).TotalHours >= m_config.OGRemoteConfigRefreshRateInHours)
		{
			RestartRefreshLoop();
		}
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGRemote ]");
		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			LogEnabled = !LogEnabled;
			OGUtil.SendStatusToBackdoor("OGRemote Log Enabled = " + LogEnabled);
		});
		OG.Backdoor.AddButton("Print Config", () =>
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(RemoteConfig)).Serialize(writer, m_config);
			Debug.Log("[OGRemote] Config\n" + writer);
			OGUtil.SendStatusToBackdoor(string.Format("Config source [ {0} ] version [ {1} ]", m_config.ConfigSource, m_config.ConfigVersion));
		});
		OG.Backdoor.AddButton("Refresh Config", () =>
		{
			RestartRefreshLoop();
			OGUtil.SendStatusToBackdoor("Remote config refresh sent");
		});
	}

	// Private

	private void RestartRefreshLoop()
	{
		StopCoroutine("RefreshLoop");
		StartCoroutine("RefreshLoop");
	}

	IEnumerator RefreshLoop()
	{
		while (true)
		{
			yield return StartCoroutine(Refresh());
			yield return new WaitForSeconds(Mathf.Max(1, m_config.OGRemoteConfigRefreshRateInHours) * 3600f);
		}
	}

	IEnumerator Refresh()
	{
		m_lastRefreshTime = DateTime.UtcNow;

		string url = string.Format("{0}/remoteconfig?sku={1}&platform=android&appVersion={2}&configVersion={3}",
			m_serverHostName.TrimEnd('/'), Uri.EscapeDataString(m_sku), Uri.EscapeDataString(OGKeyTech.AppVersion), m_config.ConfigVersion);
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("X-Api-Key", OGKeyTech.OGServerApiKey);

		if (LogEnabled)
		{
			Debug.Log("[OGRemote] Refresh: " + url);
		}

		using (WWW www = new WWW(url, null, headers))
		{
			yield return www;

			RemoteConfig config = null;
			string error = www.error;
			if (string.IsNullOrEmpty(error))
			{
				try
				{
					config = (RemoteConfig)new XmlSerializer(typeof(RemoteConfig)).Deserialize(new StringReader(www.text));
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			}

			if (config == null)
			{
				if (LogEnabled)
				{
					Debug.LogWarning(string.Format("[OGRemote] Refresh failed ({0}), keeping config [ {1} ] version [ {2} ]", error, m_config.ConfigSource, m_config.ConfigVersion));
				}
				yield break;
			}

			bool isNewVersion = m_config.ConfigSource == LocalConfigSource || config.ConfigVersion != m_config.ConfigVersion;
			if (config.ConfigSource == LocalConfigSource)
			{
				config.ConfigSource = RemoteConfigSource;
			}
			m_config = config;

			if (LogEnabled)
			{
				Debug.Log(string.Format("[OGRemote] Config [ {0} ] version [ {1} ], new = {2}", m_config.ConfigSource, m_config.ConfigVersion, isNewVersion));
			}

			if (onRemoteConfigRefreshedDelegate != null)
			{
				onRemoteConfigRefreshedDelegate(isNewVersion);
			}
		}
	}
}
