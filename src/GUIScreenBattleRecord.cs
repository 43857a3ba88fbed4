/*
 * Stores itself in a static instance on Awake, then after base start-up activates its whole child
 * hierarchy so only the parent's visibility changes, through ShowGUI and HideGUI, which defer to
 * the base class. The player-select handler asks GUIMain for the player selection screen.
 */
using UnityEngine;

public class GUIScreenBattleRecord : GUIScreen
{
	public static GUIScreenBattleRecord	instance		;

	// -------------------------------------------------------------------------
	// Serialize
	// -------------------------------------------------------------------------

	// field define
	[SerializeField] private GUIScreenBattleRecord	battleRecord		;

	// -------------------------------------------------------------------------
	// override
	// -------------------------------------------------------------------------

	protected override void Start()
	{
		// 初期化が終わったら単に表示するだけ
		base.Start();
		// 子供は常にアクティブ、SetActiveは使わない、親だけの表示を切り替える
		gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// instance is overwritten on each Awake, so it refers to the last screen awakened.
	/// </summary>
	protected override void Awake() { instance = this;  base.Awake();  }

	public override void ShowGUI() { base.ShowGUI();  }

	public override void HideGUI() { base.HideGUI();  }

	// PlayerSelectButton.	プレイヤー選択画面呼び出し
	// -------------------------------------------------------------------
	private void	PlayerSelectButton()
	{
		print ("PlayerSelectButton Tap  !!!!!");
		// The request is skipped while the screen is already loaded, so repeated taps do not ask
		// for it twice.
		if (!GUIManager.IsLoadedGUI("UIBattlePlayerSelect")) {
			 GUIMain.ReqScreen("UIBattlePlayerSelect",true);
		}
	}

}
