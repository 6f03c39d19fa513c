/// <summary>
/// Google Analytics contract: Init takes separate iOS and Android tracking ids plus launch and
/// exception flags. Events carry a category, action, label and float value, and there are once-only
/// and split variants.
/// </summary>
public interface IOGGoogleAnalytics
{
	bool LogEnabled {get; set;}

	void Init(string trackingIOSId, string trackingAndroidId, bool sendLaunchEvent, bool UncaughtExceptionReporting);

	void BasicEvent(string category, string action, string label, float value);
	void BasicEventOnlyOnce(string uniqueString, string category, string action, string label, float value);
	void BasicEventSplitNTimes(string category, string action, string label, float value);
}
