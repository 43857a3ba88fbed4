/*
 * Battle rank detail screen whose Start activates the object and all its children after the base
 * start, with a handler that leads on to player selection.
 */
using UnityEngine;

public class GUIScreenBattleRankDetail : GUIScreen
{
    public static GUIScreenBattleRankDetail instance;
    
    [SerializeField]
    private GUIScreenBattleRankDetail battleRankDetail;
    
	protected override void Start()
	{
		base.Start();
		this.gameObject.SetActiveRecursively(true);
	}
	
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	private void PlayerSelectButton()
	{
		print("PlayerSelectButton Tap  !!!!!");
		
		// The request is skipped when the player select screen is already loaded, so it is not
		// requested a second time.
		if( !GUIManager.IsLoadedGUI("UIBattlePlayerSelect") ){
		    GUIMain.ReqScreen("UIBattlePlayerSelect", true);
		}
	}
}
