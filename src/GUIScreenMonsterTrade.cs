/// <summary>
/// Screen that, when shown, adds a shared OK button if the GUI manager reports this screen as
/// loaded. Touching the button requests the GameMap screen and hides the base background. A static
/// helper steps back one screen.
/// </summary>
public class GUIScreenMonsterTrade : GUIScreen
{
	public GUIScreenMonsterTrade() : base()
	{
	}
	protected override void Awake()
	{
		base.Awake();
	}
	private void SetCommonUI()
	{
		// Without this check, showing the screen adds no button at all.
		if(GUIManager.IsLoadedGUI ("GUIScreenMonsterTrade")){
			var	skillInfo = GUIManager.LoadCommonGUI ("Util/Button", base.gameObject);
			var button = skillInfo.GetComponent<GUIUtilButton> ();
			button.ChangeSpriteAndBoxCollider ("common_button_ok");
			// The string must match the JobButtonTouched method name below.
			button.SetTouchCallBack (base.gameObject, "JobButtonTouched");
			button.SetPos (base.gameObject.transform.localPosition);
		}
	}
	public void JobButtonTouched()
	{
		GUIMain.ReqScreen("GameMap", true);
		GUIFace.GetBaseBG().SetActive(false);
	}
	public override void ShowGUI()
	{
		SetCommonUI();
		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	public static void ReturnToBack()
	{
		GUIMain.BackScreen(true);
	}
}
