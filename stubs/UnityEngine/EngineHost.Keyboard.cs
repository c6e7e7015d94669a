// The engine's on-screen keyboard as the host program drives it: the player types a text on the keyboard
// opened last and presses done.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		// False when no keyboard is open.
		public static bool TypeOnKeyboard(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.s_opened;
			if (keyboard == null || !keyboard.active)
			{
				return false;
			}
			keyboard.text = text;
			keyboard.done = true;
			keyboard.active = false;
			TouchScreenKeyboard.s_opened = null;
			return true;
		}
	}
}
