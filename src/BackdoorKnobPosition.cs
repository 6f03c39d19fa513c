/// <summary>
/// Six knob placements on the top and bottom edges, numbered 0 (TopRight) to 5 (BottomLeft).
/// </summary>
public enum BackdoorKnobPosition {
	TopRight = 0,
	TopMiddle,
	TopLeft,
	BottomRight,
	BottomMiddle,
	BottomLeft
}
