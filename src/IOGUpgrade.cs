/// <summary>
/// App version checks that offer or force an update from the store.
/// </summary>
public interface IOGUpgrade
{
	bool LogEnabled { get; set; }

	void Init();
	void _OnApplicationPause(bool pauseStatus);
	void _RegisterBackdoor();
}
