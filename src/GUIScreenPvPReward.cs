/*
 * On show, opens the PvP reward dialog and then a confirm dialog. Closing that disposes
 * UIBattleTop and reopens it; both callbacks ignore their int argument.
 */
using UnityEngine;

public class GUIScreenPvPReward : GUIScreen
{

	#region 継承関数

	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void ShowGUI()
	{ 
		base.ShowGUI();

		GUIMain.ShowPvPRewardDialog((int x) => {
			GUIMain.ShowPvPRewardConfirmDialog((int y) => {
                GUIMain.DisposeScreen("UIBattleTop");
                GUIMain.GoScreen("UIBattleTop");
			});
		});
	}

	#endregion
}
