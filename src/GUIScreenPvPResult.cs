/*
 * After the base show, reads the stored PvP battle result. A win opens a dialog that leads to the
 * reward screen. On a loss, dialog choice 0 opens the revenge screen. Any other choice disposes
 * UIBattleTop and then opens it again.
 */
using UnityEngine;

public class GUIScreenPvPResult : GUIScreen
{

    # region 外部ディスパッチ

    public void JobButtonTouched()
    {
    }

    #endregion

	#region 継承関数

	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void ShowGUI()
	{ 
		base.ShowGUI();

		if (masterDataManager.Instance.pvpData.battleResult.IsWin) {
			GUIMain.ShowPvPWinDialog((int x) => {
				GUIMain.ReqScreen("UIPvPReward");
			});
		} else {
            GUIMain.ShowPvPLoseDialog((int x) => {
                if (x == 0) { // リベンジ
                    GUIMain.ReqScreen("UIPvPRevenge");
                } else { // ホーム
                    GUIMain.DisposeScreen("UIBattleTop");
                    GUIMain.GoScreen("UIBattleTop");
                }
            });
		}
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	void Update()
	{
		
	}

	#endregion

}
