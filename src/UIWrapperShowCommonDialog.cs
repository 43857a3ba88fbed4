/*
 * Opens a common dialog by name, closes this wrapper, then forwards its result.
 */
using UnityEngine;

public class UIWrapperShowCommonDialog : UIDialog
{
	public GameObject ShowCommonDialog(System.Action<int> Callback, string DialogName)
	{
		return GUIMain.ShowCommonDialog((x) => {
			// コールされたら閉じる
			OnClick_BackButton();

			Callback(x);
		}, DialogName, true);
	}
}
