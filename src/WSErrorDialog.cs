/*
 * Shows a socket error dialog through RsGUIManager with a message and one of three button groups.
 * Show and ShowClose both request the same "WSErrorDialog" dialog and pass action to ReqDialog,
 * then set the message. ActiveButton then leaves a single group visible, and OnShown raises the
 * panel's sorting order.
 */
using System;
using UnityEngine;

public class WSErrorDialog : UIDialog
{
    public const string MSG_CONNECT_ERR = "接続に失敗しました";
    public const string MSG_DISCONNECTED = "切断されました";
    public const string MSG_DISCONNECTED_BY_ROOM = "ルームから切断されました";
    public const string MSG_REJECT_PERMIT = "承認されませんでした";

    public const string BUTTON_TEXT_OK = "OK";

    [SerializeField]
    private UILabel dialogText;
    [SerializeField]
    private UILabel buttonText;

    [SerializeField]
    private GameObject normalParent;
    [SerializeField]
    private GameObject topParent;
    [SerializeField]
    private GameObject closeParent;

    /// <summary>
    /// Hides all three groups before enabling parent, so only the chosen group stays active
    /// whatever was shown before.
    /// </summary>
    private static void ActiveButton(WSErrorDialog dialog, GameObject parent)
    {
        dialog.normalParent.SetActive(false);
        dialog.topParent.SetActive(false);
        dialog.closeParent.SetActive(false);
        parent.SetActive(true);
    }

    public static void Show(Action<int> action, string message
        , bool isTop = false, string textButton = "リトライ")
    {
        WSErrorDialog dialog = RsGUIManager.ReqDialog<WSErrorDialog>
            ("WSErrorDialog", false, action);
        dialog.dialogText.text = message;
        dialog.buttonText.text = textButton;
        // isTop selects topParent and otherwise normalParent. textButton keeps its default label
        // when the caller omits it.
        ActiveButton(dialog, isTop ? dialog.topParent : dialog.normalParent);
    }

    public static void ShowClose(Action<int> action, string message)
    {
        WSErrorDialog dialog = RsGUIManager.ReqDialog<WSErrorDialog>
            ("WSErrorDialog", false, action);
        dialog.dialogText.text = message;
        // Only the message is set here. buttonText keeps whatever it already held.
        ActiveButton(dialog, dialog.closeParent);
    }

    protected override void OnShown()
    {
        base.OnShown();
        GetComponent<UIPanel>().sortingOrder = 3000;
    }

    private void onClose() 
    {
        OnClick_BackButton();
    }
}
