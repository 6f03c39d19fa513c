/// <summary>
/// Full-ad contract: Init takes a sku, server host, environment and an hour count for config
/// downloads. Callers then try to show the ad with or without a timing check, disable it, and set
/// popup, cross, tick and install callbacks.
/// </summary>
public interface IOGCrossSell
{
	bool LogEnabled {get; set;}

	void Init(
		string sku,
        string serverHost,
		string environment,
		int downloadConfigOnlyAfterXHours);

	bool ShowFullAdIfConditionsOk();
	bool ShowFullAdIfConditionsAndTimingOk();
	void DisableFullAd();

	OGCrossSell.OnAdPopupDelegate onAdPopupDelegate { get; set; }
	OGCrossSell.OnCrossButtonClickedDelegate onCrossButtonClickedDelegate { get; set; }
	OGCrossSell.OnTickButtonClickedDelegate onTickButtonClickedDelegate { get; set; }
	OGCrossSell.OnAppInstalledDelegate onAppInstalledDelegate { get; set; }	
}
