/*
 * Player selection screen for battle. Start activates the object and all its children after the
 * base start. The private PlayerButton handler logs the tap and opens the player selection check
 * screen.
 */
using UnityEngine;

public class GUIScreenBattlePlayerSelect : GUIScreen
{
    public static GUIScreenBattlePlayerSelect instance;
    
    [SerializeField]
    private GUIScreenBattlePlayerSelect battlePlayerSelect;
    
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
	
	
	private void PlayerButton()
	{
	    Debug.Log("PlayerButton Tap  !!!!!");
		GUIMain.ReqScreen("UIBattlePlayerSelectCheck", true);
	}
	
}
