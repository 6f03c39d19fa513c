/// <summary>
/// The on-screen keyboard closed with this text.
/// </summary>
public delegate void OnKeyboardDoneEvent(string text);
