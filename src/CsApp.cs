/// <summary>
/// An app promoted by the cross-sell full-screen ad.
/// </summary>
public class CsApp
{
	public string appName;
	public string iOSDeepLink;
	public string androidPackageName;
	public CsAppStatus status = CsAppStatus.PreparingAd;
}
