/*
 * Confirmation step after choosing a player. Start activates the object and all its children after
 * the base start. The private StartBattle handler logs the tap and opens the battle result screen.
 */
using UnityEngine;

public class GUIScreenBattlePlayerSelectCheck : GUIScreen
{
    public static GUIScreenBattlePlayerSelectCheck instance;
    
    [SerializeField]
    private GUIScreenBattlePlayerSelectCheck battlePlayerSelectCheck;
    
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
	
	
	private void StartBattle()
	{
	    Debug.Log("StartBattle Tap  !!!!!");
	    GUIMain.ReqScreen("UIBattleResult", true);
	}
	
	
}
