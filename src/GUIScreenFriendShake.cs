/// <summary>
/// Screen that shows the return button on display and, once a shake ends or SendData is called,
/// requests the shake result screen.
/// </summary>
public class GUIScreenFriendShake : GUIScreenMultiView
{
    protected override void Awake()
    {
        base.Awake();
    }

    //-----------------------------------------------------------------------------------------------------------
    public override void ShowGUI()
    {
        GUIFaceIndicator.ShowReturnButton();
        base.ShowGUI();
		
    }
    public override void HideGUI()
    {
        base.HideGUI();
    }

    //--------------------------------------------------------------
    private void ShakeEnd(GUICollider col)
    {
        SendData();
    }

    public void SendData()
    {
        GUIMain.ReqScreen("UIFriendShakeResult", true);
    }
}
