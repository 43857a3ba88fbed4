/*
 * Opens a monster selection dialog for the endless dungeon party and records in the static
 * closeIDX how it was closed. Show resets closeIDX, lets the base dialog load the list panel,
 * fills that panel with monsters in the current sort order and caches the selected monsters.
 * DoOnClose marks the choice as confirmed and closes both the list and the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エンドレスダンジョンのパーティにモンスターを選ぶダイアログ ("UIEndlessPartySetListDLG")。
/// isSingleMonster なら singleMonsterIndex の枠の一体を、そうでなければパーティ全体を選ぶ。
/// 決定 (DoOnClose) で閉じると closeIDX が 1、それ以外で閉じると -1 になる。
/// </summary>
public class GUIScreenEndlessPartySetListDLG : GUIScreenMonsterSelectViewDLG
{
	public static GUIScreenEndlessPartySetListDLG instance;

	public static bool isSingleMonster = false;
	public static int singleMonsterIndex = 0;

	/// <summary>
	/// 1: 決定で閉じた、-1: 取り消して閉じた。
	/// </summary>
	public static int closeIDX = -1;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The static reference is cleared only if it still points here, so a newer dialog that
		// already set instance keeps it.
		if (instance == this) {
			instance = null;
		}
	}

	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		// Reset before anything else, so every way of closing except DoOnClose leaves -1.
		closeIDX = -1;
		base.Show(f, sizeX, sizeY, aT);
		LoadAndShow();
		if (selectPanelMonster != null) {
			lastPanel = MonsterManager.GetMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, true);
			selectPanelMonster.initLocation = true;
			selectPanelMonster.AllBuild(lastPanel, null);
		}
		// The selected monsters feed the icons and totals that the base dialog draws.
		monsters = MonsterManager.GetSelectMonsterList();
	}

	/// <summary>
	/// 一覧の動ける範囲を広げる (上に max、下に min)。
	/// </summary>
	public void ModifyListView(float max, float min)
	{
		if (selectPanelMonster != null) {
			selectPanelMonster.maxLocate = selectPanelMonster.maxLocate + max;
			selectPanelMonster.minLocate = selectPanelMonster.minLocate + min;
		}
	}

	/// <summary>
	/// 並べ替えの後、選ばれているモンスターのアイコンと合計値を出し直す。
	/// </summary>
	public void ResetCrapOnTop()
	{
		monsters = MonsterManager.GetSelectMonsterList();
		ShowIcons();
		UpdateParams();
	}

	/// <summary>
	/// 選んだモンスターで決定して閉じる。
	/// </summary>
	public void DoOnClose()
	{
		// Set before ClosePanel so that code reacting to the close already reads 1.
		closeIDX = 1;
		if (selectPanelMonster != null) {
			selectPanelMonster.UpdateActive();
			selectPanelMonster.ClosePanel();
		}
		ClosePanel(true);
	}
}
