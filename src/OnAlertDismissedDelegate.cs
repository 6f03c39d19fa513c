/// <summary>
/// Answer to a native alert: the index of the button pressed, 0 for the first (negative) one.
/// </summary>
public delegate void OnAlertDismissedDelegate(int buttonIndex);
