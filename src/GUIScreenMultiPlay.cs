/// <summary>
/// Shows the base screen, then requests UIMultiPlayScreen through RsGUIManager.
/// </summary>
public class GUIScreenMultiPlay : GUIScreen
{
	public GUIScreenMultiPlay() : base(){}
	public override void ShowGUI() 
	{
		base.ShowGUI();
        RsGUIManager.ReqScreen("UIMultiPlayScreen", false, true, true);
	}
}
