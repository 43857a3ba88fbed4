/*
 * Bare screen: ShowGUI runs SetCommonUI before base.ShowGUI, and the loaded-GUI check changes
 * nothing either way. ReturnToBack steps back one screen through GUIMain.
 */
using UnityEngine;

public class GUIScreenPvPDefensePartyList : GUIScreen
{
	#region 継承関数

	protected override void Awake()
	{
		base.Awake();
	}
	
	void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIPvPDefensePartyList"))
		{
		}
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

	#endregion

	#region 独自関数

	public static void ReturnToBack()
	{
		GUIMain.BackScreen();
	}

	#endregion
}
