// Stand-in for UnityEngine.TouchScreenKeyboard: the on-screen keyboard, typed into and closed by the host or a test.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default, NumberPad
	}

	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard last opened (null before any).</summary>
		public static TouchScreenKeyboard Current { get; private set; }

		public string text { get; set; }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			Current = new TouchScreenKeyboard { text = text };
			StandIn.Device("keyboard (" + keyboardType + ") open with \"" + text + "\"");
			return Current;
		}

		/// <summary>What the player does: types the text and presses Done.</summary>
		public void Submit(string typed)
		{
			text = typed;
			done = true;
		}
	}
}
