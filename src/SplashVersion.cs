/// <summary>
/// How the splash plays: the Animator clip, or the LeanTween sequence (OGSplashLeanTweenEvents).
/// </summary>
public enum SplashVersion
{
	Animator = 0,
	LeanTween = 1,
}
