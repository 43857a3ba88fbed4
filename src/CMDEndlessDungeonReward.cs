using UnityEngine;
using System;

/// <summary>
/// エンドレス リザルト
/// </summary>
public class CMDEndlessDungeonReward : CommonDialog 
{
	// 見た目のみ
	[SerializeField] private	string _TargetViewPath = "Stage/Dungeon/Endless/Dialog/Reward/View";
	
	private void Close()
    {
        ClosePanel(true);
    }
	
	/// <summary>
	/// ダイアログ表示
	/// </summary>
	/// <param name="f">action</param>
	/// <param name="sizeX">x Size Max 1.0</param>
	/// <param name="sizeY">y Size Max 1.0</param>
	/// <param name="aT">time</param>
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		
		// The view is loaded after base.Show, as a child of this dialog, and is given this dialog
		// so it can call back.
		GameObject go = GUIManager.LoadCommonGUI( _TargetViewPath, this.gameObject);
		if( go != null ){
			GUIViewEndless_Reward _View = go.GetComponent<GUIViewEndless_Reward>();
			if( _View != null ){
				_View.ParentCMD = this;
			}
		}
	}
}
