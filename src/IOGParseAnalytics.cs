/// <summary>
/// Progress and session stats sent to Parse for sampled players.
/// </summary>
public interface IOGParseAnalytics
{
	bool LogEnabled { get; set; }

	void Init();
	void SaveGameDataToServer();
	void _RegisterBackdoor();
}
