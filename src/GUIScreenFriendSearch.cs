/*
 * Friend search menu screen: its buttons open the shake, ID or recommended search screens, the
 * friend list, or title help. While no effect is running, it resets the shared GUIMain.xSize each
 * frame.
 */
using UnityEngine;

/// <summary>
/// フレンド一覧GUIクラス
/// </summary>
public class GUIScreenFriendSearch : GUIScreen
{
    //
    // OVERRIDE
    //
    /// <summary>
    /// 表示するGUI
    /// </summary>
	public override void ShowGUI()
	{
        base.ShowGUI();
        GUIFaceIndicator.instance.HideLocator(false);
		
	}

    protected override void Update()
    {
        base.Update();
        if (!GUIMain.runingInEffect)
        {
            // Forced back to 640 every frame while GUIMain.runingInEffect is false.
            GUIMain.xSize = 640.0f;
        }
    }


    //
    // INTERNAL
    //

    private void ShakeButton()
    {
        // A non-null result blocks the shake search; the error text is set before the dialog is
        // shown.
        CheckDataErrorItem strTemp = CheckData.CheckFriendLimitFree(1);
        if (strTemp != null)
        {
            FriendShakeErrorDialog.strText = "フレンド数が上限に達しているか\n申請及び承認待ちがあるため\nフレンドを増やすことができません";
            GUIMain.ShowCommonDialog(null,"FriendShakeErrorDialog", true);

        }
        else
        {
            GUIMain.ReqScreen("UIFriendSearchShake", true);
        }
    }

    private void IdButton()
    {
        GUIMain.ReqScreen("UIFriendSearchId", true);
    }

    private void RecommendedButton()
    {
        // Set before the connected request so the result screen opens in recommended mode.
        GUIScreenFriendSearchResult.bIsOsusume = true;
        GUIMain.ConnectReqScreen("UIFriendSearchResult", 1608, null, false);
    }

    private void ButtonFriendList()
    {
        GUIMain.ReqScreen("UIFriendList", true);
    }
    
    private void ButtonClose()
    {
        // Close leads to the same friend list screen as ButtonFriendList.
        GUIMain.ReqScreen("UIFriendList", true);
    }

    // ヘルプボタン対応
    public void ButtonHelp()
    {
        // Help opens only if the title's check passes; otherwise the press is just logged.
        if (GUITitle.instance.checkTitleHelp())
        {
            Debug.Log("SHOW HELP!!");
            GUITitle.instance.ButtonHelp();
        }
        else
        {
            Debug.Log("HELP URL INVALID!!");
        }
    }

    
}
