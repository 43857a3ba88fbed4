/*
 * Backs the user info screen, storing itself in a static field on Awake and otherwise deferring to
 * the base screen.
 */
using UnityEngine;

public class GUIScreenUserInfo : GUIScreen
{	
	public static GUIScreenUserInfo instance;
	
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
	
	public void InputUserName()
	{

	}
}
