using System;
using UnityEngine;

/// <summary>
/// Counts the time the app is in front, added up over all sessions and kept through OGDatastore,
/// and calls the per-second and per-minute hooks as that time passes. A session starts at Init and
/// at each return from the background; time in the background is not counted.
/// </summary>
public class OGStats : Singleton<OGStats>
{
	public delegate void OnEverySecondDelegate(int appTimeInSecond);
	public delegate void OnEveryMinuteDelegate(int appTimeInMinute);

	public OnEverySecondDelegate onEverySecondDelegate;
	public OnEveryMinuteDelegate onEveryMinuteDelegate;

	private OGStatsDb m_db;
	private bool m_isInit;
	private bool m_isPaused;
	private float m_secondStartTime;

	public bool LogEnabled { get; set; }

	public OGStatsDb db
	{
		get
		{
			if (m_db == null)
			{
				m_db = OG.Datastore.GetModel<OGStatsDb>();
			}

			return m_db;
		}
	}

	public int AppTimeInSeconds
	{
		get { return db.accumAppTimeInSeconds; }
	}

	public int AppTimeInMinutes
	{
		get { return AppTimeInSeconds / 60; }
	}

	public void Init()
	{
		if (db.dateTimeFirstActive == DateTime.MinValue)
		{
			db.dateTimeFirstActive = DateTime.UtcNow;
		}

		if (!db.appVersionsOpened.Contains(OGKeyTech.AppVersion))
		{
			db.appVersionsOpened.Add(OGKeyTech.AppVersion);
		}

		m_isInit = true;
		StartSession();
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			m_isPaused = true;
			OG.Datastore.SaveModelToDisk<OGStatsDb>();
		}
		else if (m_isPaused)
		{
			m_isPaused = false;
			StartSession();
		}
	}

	private void StartSession()
	{
		db.numOfSessions++;
		m_secondStartTime = Time.unscaledTime;
		OG.Datastore.SaveModelToDisk<OGStatsDb>();

		if (LogEnabled)
		{
			Debug.Log(string.Format("[OGStats] Session {0}, app time {1} s", db.numOfSessions, AppTimeInSeconds));
		}
	}

	void Update()
	{
		if (!m_isInit || m_isPaused)
		{
			return;
		}

		while (Time.unscaledTime - m_secondStartTime >= 1f)
		{
			m_secondStartTime += 1f;
			db.accumAppTimeInSeconds++;

			if (onEverySecondDelegate != null)
			{
				onEverySecondDelegate(AppTimeInSeconds);
			}

			if (AppTimeInSeconds % 60 == 0)
			{
				OG.Datastore.SaveModelToDisk<OGStatsDb>();

				if (onEveryMinuteDelegate != null)
				{
					onEveryMinuteDelegate(AppTimeInMinutes);
				}
			}
		}
	}
}
