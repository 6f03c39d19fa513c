// Stand-in for the Google Analytics v4 plug-in (GoogleAnalyticsV4, EventHitBuilder): hits are kept in a list and logged when logging is verbose; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public enum DebugMode
	{
		ERROR, VERBOSE
	}

	/// <summary>Every hit the game made, e.g. "event category=Game action=Start label=Stage 1 value=0".</summary>
	public static readonly List<string> Hits = new List<string>();

	public string IOSTrackingCode;
	public string androidTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;
	public bool sendLaunchEvent;
	public bool UncaughtExceptionReporting;
	public DebugMode logLevel = DebugMode.ERROR;

	public void Init()
	{
		if (sendLaunchEvent)
			Hit("launch tracker=" + androidTrackingCode + " app=" + productName + " " + bundleVersion);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Hit("event category=" + builder.category + " action=" + builder.action + " label=" + builder.label + " value=" + builder.value);
	}

	void Hit(string hit)
	{
		Hits.Add(hit);
		if (logLevel == DebugMode.VERBOSE) Debug.Log("[GoogleAnalyticsV4] " + hit);
	}
}

public class EventHitBuilder
{
	internal string category, action, label;
	internal long value;

	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		action = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel)
	{
		label = eventLabel;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue)
	{
		value = eventValue;
		return this;
	}
}
