/*
 * Each time the screen opens, refreshes every monster's state flags and rebuilds the panel from a
 * freshly sorted list, which it keeps in lastPanel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持っているモンスターの一覧の画面 ("UIMonsterList")。一覧 (selectPanelMonster) は並べ替えの
/// ダイアログが最後に出したモンスター (lastPanel) で作り直す。
/// </summary>
public class GUIScreenMonsterList : GUIScreenMultiView
{
	public static GUIScreenMonsterList instance;

	public GUISelectPanelMonster selectPanelMonster;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		// The panel is taken from the first multi-view object only once, and later opens reuse it.
		if (selectPanelMonster == null && multilistViewObject != null && multilistViewObject.Count > 0 && multilistViewObject[0] != null) {
			selectPanelMonster = multilistViewObject[0].GetComponent<GUISelectPanelMonster>();
		}
		// Runs before the list is built, so the flags are current when AllBuild places the icons.
		InitMonsterDataState();
		// 開いた時の一覧 (並べ替えの後は lastPanel で作り直す)
		if (selectPanelMonster != null) {
			lastPanel = MonsterManager.GetMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, true);
			selectPanelMonster.initLocation = true;
			selectPanelMonster.AllBuild(lastPanel);
		}
	}

	/// <summary>
	/// 一覧の印 (選択、素材、売却、進化できるか) を付け直す。
	/// </summary>
	public static void InitMonsterDataState()
	{
		// Clearing first drops the marks from the last pass, and each following call sets one kind
		// of mark across all monsters; the method is static, so it needs no instance.
		MonsterManager.ClearMonsterDataStateFlag();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve();
	}
}
