/*
 * Closing this dialog returns the player to the UIFriendSearch screen.
 */
using UnityEngine;

public class FShakeResultTimeOutDialog : CommonDialog
{
	private void PushCloseButton()
	{
		ClosePanel(true);
		GUIMain.ReqScreen ("UIFriendSearch",true);
	}
}
