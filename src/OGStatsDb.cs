using System;
using System.Collections.Generic;

/// <summary>
/// Stored session figures of OGStats (OG.Stats.db).
/// </summary>
public class OGStatsDb
{
	/// <summary>
	/// Every app version that has been opened on this install, oldest first.
	/// </summary>
	public List<string> appVersionsOpened = new List<string>();
	public int numOfSessions;
	/// <summary>
	/// Seconds the app has been in front, over all sessions.
	/// </summary>
	public int accumAppTimeInSeconds;
	/// <summary>
	/// UTC time of the first launch; DateTime.MinValue until then.
	/// </summary>
	public DateTime dateTimeFirstActive;
}
