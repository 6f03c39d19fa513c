// Stand-in for the Everyplay screen-recording plug-in: a device without recording support; no native library is loaded.
public static class Everyplay
{
	public static void SetMaxRecordingMinutesLength(int minutes)
	{
	}

	public static bool IsRecordingSupported()
	{
		return false;
	}

	/// <summary>Never records: the device has no recording support.</summary>
	public static bool IsRecording()
	{
		return false;
	}

	public static void StartRecording()
	{
	}

	public static void StopRecording()
	{
	}
}
