/// <summary>
/// The player came back from the device's app store.
/// </summary>
public delegate void OnAppStoreCloseDelegate();
