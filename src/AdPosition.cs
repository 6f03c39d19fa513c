/// <summary>
/// Nine ad screen placements, numbered 0 (Top) to 8 (CenterRight) in declared order.
/// </summary>
public enum AdPosition {
	Top = 0,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
	Center,
	CenterLeft,
	CenterRight
}
