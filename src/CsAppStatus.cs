/// <summary>
/// Four states, numbered 0 (PreparingAd) to 3 (Installed) in declared order.
/// </summary>
public enum CsAppStatus {
	PreparingAd = 0,
	ReadyToServe,
	LimitReached,
	Installed
}
