/*
 * Wraps one static TouchScreenKeyboard whose text is copied into inputKeyBoardStr. Callers set a
 * starting text with InitKeyBoard, call OpenKeyBoard, then call UpdateKeyBoard each frame to read
 * the text and see when the keyboard finishes.
 */
using UnityEngine;


class InputAssist : MonoBehaviour
{
	public static string inputKeyBoardStr;
	public static string inputOldKeyBoardStr;
	static bool m_isCanceled;

	static TouchScreenKeyboard keyboard;

	static InputAssist ()
	{
		inputKeyBoardStr = string.Empty;
	}

	public static bool WasCanceled {
		get { return m_isCanceled; }
	}

	public static void InitKeyBoard (string str)
	{
		inputKeyBoardStr = str;
	}

	public static string GetKeyBoardText ()
	{
		return inputKeyBoardStr;
	}

	public static void OpenKeyBoard (bool multiline = false,string textPlaceholder = "")
	{
		m_isCanceled = false;

		if (keyboard != null && keyboard.active) {
			return;
		}

		// Remembered so that a cancel can restore the text that was present before this keyboard
		// opened.
		inputOldKeyBoardStr = inputKeyBoardStr;

		keyboard = TouchScreenKeyboard.Open (inputKeyBoardStr, TouchScreenKeyboardType.Default, true, multiline, false, false,textPlaceholder);
	}

	public static bool IsKeyBoardActive ()
	{
		if (keyboard != null && keyboard.active) {
			return true;
		} else {
			return false;
		}
	}

	public static string UpdateKeyBoard ()
	{
		if (InputAssist.IsKeyBoardActive ()) {
			inputKeyBoardStr = keyboard.text;
		}
		
		if (keyboard != null && keyboard.done) {
			if (keyboard.wasCanceled) {
				Debug.Log ("keyboard.wasCanceled");
				inputKeyBoardStr = inputOldKeyBoardStr;
				m_isCanceled = true;
			}
			// Dropping the finished keyboard lets the next OpenKeyBoard open a new one;
			// m_isCanceled stays set until that call.
			keyboard = null;
		}



		return inputKeyBoardStr;
	}

	public static void Close ()
	{
		if (InputAssist.IsKeyBoardActive ()) {
			keyboard.active = false;
		}
	}
}
