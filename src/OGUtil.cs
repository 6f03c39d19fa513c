using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using com.rentelor.OGUtil.Db;

/// <summary>
/// String, timing and backdoor helpers of the OG modules.
/// </summary>
public static class OGUtil
{
	public static string UnityVersion
	{
		get { return Application.unityVersion; }
	}

	/// <summary>
	/// Writes the line into the backdoor panel's status text.
	/// </summary>
	public static void SendStatusToBackdoor(string status)
	{
		Singleton<OGBackdoor>.Instance.SetStatus(status);
	}

	/// <summary>
	/// PadZero(30, 5) gives "00030".
	/// </summary>
	public static string PadZero(int value, int totalDigits)
	{
		return value.ToString(CultureInfo.InvariantCulture).PadLeft(totalDigits, '0');
	}

	/// <summary>
	/// 1 gives "1st", 2 "2nd", 3 "3rd", 11 "11th", 22 "22nd".
	/// </summary>
	public static string Ordinal(int number)
	{
		string suffix = "th";
		if (number % 100 < 11 || number % 100 > 13)
		{
			switch (number % 10)
			{
				case 1: suffix = "st"; break;
				case 2: suffix = "nd"; break;
				case 3: suffix = "rd"; break;
			}
		}

		return number + suffix;
	}

	/// <summary>
	/// "{OGAdUnity, OGAdAdmob}" gives both names, trimmed; "{}" gives an empty array.
	/// </summary>
	public static string[] ConvertStringtoStringArray(string braceList, bool toLowerCase)
	{
		List<string> items = new List<string>();
		foreach (string item in braceList.Trim().TrimStart('{').TrimEnd('}').Split(','))
		{
			string trimmed = item.Trim();
			if (trimmed.Length > 0)
			{
				items.Add(toLowerCase ? trimmed.ToLowerInvariant() : trimmed);
			}
		}

		return items.ToArray();
	}

	/// <summary>
	/// "{1.0,1.1}" gives 1.0 and 1.1; "{}" gives an empty array.
	/// </summary>
	public static double[] ConvertStringtoDoubleArray(string braceList)
	{
		string[] items = ConvertStringtoStringArray(braceList, false);
		double[] values = new double[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			values[i] = double.Parse(items[i], CultureInfo.InvariantCulture);
		}

		return values;
	}

	/// <summary>
	/// A timing string lists, in seconds of app time (OG.Stats.AppTimeInSeconds), the wait before
	/// the first showing, then before the second, and so on; -1 ends the list and means the last
	/// wait repeats. "{60,0,-1}": first after 60 s, then whenever asked. True when the wait for
	/// the next showing of this identifier has passed; SetTimeInSecondsReached records a showing.
	/// A list with no wait, such as "{}" or "{-1}", never shows.
	/// </summary>
	public static bool CheckTimeInSecondsReached(string timingString, string identifier)
	{
		string[] items = ConvertStringtoStringArray(timingString, false);
		ShowTimingData data = OGShowTimingDb.GetData(identifier);

		int wait = -1;
		for (int i = 0; i < items.Length && i <= data.showCount; i++)
		{
			int seconds = int.Parse(items[i], CultureInfo.InvariantCulture);
			if (seconds < 0)
			{
				break;
			}
			wait = seconds;
		}

		return wait >= 0 && OG.Stats.AppTimeInSeconds - data.lastShowTime >= wait;
	}

	public static void SetTimeInSecondsReached(string identifier)
	{
		OGShowTimingDb.SaveData(identifier, OG.Stats.AppTimeInSeconds);
	}
}
