/*
 * Stores itself in a static instance on Awake, then after base start-up activates every child so
 * only the parent's visibility is toggled; ShowGUI and HideGUI defer to the base class. Its two
 * handlers ask GUIMain for the main menu screen or, when it is not already loaded, the player
 * selection screen.
 */
using UnityEngine;

public class GUIScreenBattleResult : GUIScreen
{
	public static GUIScreenBattleResult	instance		;

	// -------------------------------------------------------------------------
	// Serialize
	// -------------------------------------------------------------------------

	// field define
	[SerializeField] private GUIScreenBattleResult	battleResult		;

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
	/// instance is replaced on each Awake, so the last result screen awakened is the one
	/// referenced.
	/// </summary>
	protected override void Awake() { instance = this;  base.Awake();  }

	public override void ShowGUI() { base.ShowGUI();  }

	public override void HideGUI() { base.HideGUI();  }

	// ReturnButton.	メイン画面呼び出し
	// -------------------------------------------------------------------
	private void	ReturnButton()
	{
		print ("ReturnButton call  !!!!!");
		// Unlike the player-select handler, this requests UIMenu without first checking whether it
		// is already loaded.
		GUIMain.ReqScreen("UIMenu",true);
	}

	// PlayerSelectButton.	プレイヤー選択画面呼び出し
	// -------------------------------------------------------------------
	private void	PlayerSelectButton()
	{
		print ("PlayerSelectButton call  !!!!!");
		if (!GUIManager.IsLoadedGUI("UIBattlePlayerSelect")) {
			 GUIMain.ReqScreen("UIBattlePlayerSelect",true);
		}
	}

}
