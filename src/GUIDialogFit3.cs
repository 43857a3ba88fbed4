using UnityEngine;

/// <summary>
/// 三つのボタンを並べて収めるダイアログ。閉じた時の値はボタンの番号 (FIT3_SELECT_BTN)。
/// </summary>
public class GUIDialogFit3 : CommonDialog
{
	public enum FIT3_SELECT_BTN
	{
		OK = 0,
	}
}
