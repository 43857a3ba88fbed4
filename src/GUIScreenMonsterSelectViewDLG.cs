/*
 * Base for dialogs that pick monsters. LoadAndShow loads the shared list panel under the dialog
 * once and reuses it afterwards, and subclasses fill monsters. When the window opens, the dialog
 * draws those monsters' icons and, if enabled, their totals. The icons list lives across calls and
 * is handed to MonsterSelectViewUtil together with monsters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// GUIScreenMonsterSelectView のダイアログ版。開く時に LoadAndShow で一覧 (selectPanelMonster) を作り、
/// 選ばれているモンスターのアイコンと合計値を出す。
/// </summary>
public class GUIScreenMonsterSelectViewDLG : CommonDialog
{
	/// <summary>
	/// MonsterManager.sortBehaviour に入れる並べ方。
	/// </summary>
	protected static class SORT_BEHAVIOUR
	{
		public const int CLASS = 3;
	}

	private const string LIST_PANEL = "Menu/MonsterSelectListPanelDLG";

	public static int partyLocation = 0;

	protected List<MonsterData> monsters = new List<MonsterData>();

	public bool TotalParamEnable = false;

	/// <summary>
	/// 最後に一覧に出したモンスター。
	/// </summary>
	public List<MonsterData> lastPanel;

	public GUISelectPanelMonsterDLG selectPanelMonster;

	private List<GameObject> icons = new List<GameObject>();





	protected override void WindowOpened()
	{
		base.WindowOpened();
		// Icons and totals reflect whatever monsters holds at this point.
		ShowIcons();
		UpdateParams();
	}



	/// <summary>
	/// 一覧を読み込んで自分の下に置く。
	/// </summary>
	protected void LoadAndShow()
	{
		// The panel is loaded only on the first call, and later calls just reactivate it.
		if (selectPanelMonster == null) {
			GameObject go = GUIManager.LoadCommonGUI(LIST_PANEL, gameObject);
			if (go == null) {
				Debug.LogError("CommonUI Parts Load Failed!!");
				// After a failed load selectPanelMonster stays null, which is why callers check it
				// before use.
				return;
			}
			selectPanelMonster = go.GetComponent<GUISelectPanelMonsterDLG>();
		}
		if (selectPanelMonster != null) {
			selectPanelMonster.gameObject.SetActive(true);
		}
	}

	protected void ShowIcons()
	{
		MonsterSelectViewUtil.ShowIcons(transform, monsters, icons);
	}

	protected void UpdateParams()
	{
		// Totals are drawn only when TotalParamEnable is on, while icons are always drawn.
		if (TotalParamEnable) {
			MonsterSelectViewUtil.UpdateParams(transform, monsters);
		}
	}
}
