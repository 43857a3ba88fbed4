/*
 * The close button closes this dialog and requests the UIMShakeTop screen.
 */
using UnityEngine;

public class MShakeTimeOutDialog : CommonDialog
{
	private void PushCloseButton()
	{
			ClosePanel();
			GUIMain.ReqScreen("UIMShakeTop", true);
	}
		
}
