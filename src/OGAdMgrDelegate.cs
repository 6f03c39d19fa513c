/// <summary>
/// Ad event callback of OGAdMgr (banner click, interstitial and video show/hide, video reward).
/// </summary>
public delegate void OGAdMgrDelegate();
