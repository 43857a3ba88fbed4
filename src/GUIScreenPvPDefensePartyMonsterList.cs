/*
 * Lets the player pick the monster for one slot of a defence party. ShowGUI refreshes the monster
 * state flags unless it is returning, then fills the list. It then wires each remove panel and the
 * icon-touch handler. Both callbacks write into party partyNum at partyLocation, go back one
 * screen and set GUIScreenPartyBase.partyChanged. partyNum is static and must be set before the
 * screen is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenPvPDefensePartyMonsterList : GUIScreenMonsterSelectView
{
    public static int partyNum;

	/// <summary>
	/// Set true by the first Awake; nothing in this class reads it afterwards.
	/// </summary>
	private static bool bIsMonsterListInit = false;

    public static GUIScreenPvPDefensePartyMonsterList instance = null;

    #region 継承関数

	protected override void Awake()
	{
		if(bIsMonsterListInit == false)
		{
			bIsMonsterListInit = true;
		}

        instance = this;

		base.Awake();
	}
	
	protected override void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIPvPDefensePartyMonsterList"))
		{
			base.SetCommonUI();
		}
	}

	public void InitMonsterDataState()
	{
		// Clearing must come first; the later calls add party, lock and max-cost marks that a
		// clear would wipe.
		MonsterManager.ClearMonsterDataStateFlag();
		MonsterManager.SetAllMonsterDataStateFlagInParty();
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllMonsterDataStateMaxCostInLock(MonsterManager.maxCost);
	}

	public override void ShowGUI()
	{
		// When returning via back navigation the flags are left as they were, so earlier marks
		// survive.
		if (!GUIMain.backMode) {
			InitMonsterDataState();
		}

		List<MonsterParty> ps = MonsterManager.GetMonsterParty();
		// The list is replaced only when partyNum indexes an existing party. With 3 parties,
		// partyNum 3 leaves monsters as it was.
		if (partyNum >= 0 && partyNum < ps.Count) {
            // 全てをモンスターリストに表示
			monsters = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false);
		}
		
		GUIFaceIndicator.ShowReturnButton();

		base.ShowGUI();

		if(multilistViewObject != null)
		{
			foreach(GameObject obj in multilistViewObject)
			{
				// Only list objects whose names end in "Panel" get the remove panel.
				if(obj != null && obj.name.EndsWith("Panel"))
				{
					GUISelectPanelMonster panel = obj.GetComponent<GUISelectPanelMonster>();
					if(panel != null)
					{
						panel.haveRemovePanel = true;
						panel.initLocation = true;
						List<MonsterData> lstAll = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, true);  // 全て表示
						panel.AllBuild(lstAll, (Touch t, Vector2 pos, bool flag) => {
							if(flag) {
								List<MonsterParty> partyList = MonsterManager.GetMonsterParty();
								// A touch ending with flag true empties the slot. partyNum and
								// partyLocation must be valid indices here, since no range check
								// guards this write.
								partyList[partyNum].monsterData[partyLocation] = null;

								GUIMain.BackScreen();
                                GUIScreenPartyBase.partyChanged = true;
							}
						});
					}
				}
			}
		}

		// モンスターリストを起動する
		MonsterManager.monsterIconTouchEnded = ((MonsterData monster) => {
			// プレビュー表示中はなにもきりかえないようにする
			if(monster.dimmedMonster) {
				// Dimmed monsters are ignored entirely: the slot keeps its monster and the screen
				// stays open.
				return;
			}

			List<MonsterParty> parties = MonsterManager.GetMonsterParty();
            parties[partyNum].monsterData[partyLocation] = monster;

			GUIMain.BackScreen();

            GUIScreenPartyBase.partyChanged = true;
		});
	}

	void OnDestroy()
	{
		// Runs when the object is destroyed, so the party-changing flag is reset however the
		// screen is left.
		GUIScreenPartyBase.partyChanging = false;
	}

	#endregion

	#region 独自関数

	/// <summary>
	/// Only requests the UIMenu screen.
	/// </summary>
	public static void ReturnToShopItems()
	{
		// 編成から戻る
		GUIMain.ReqScreen("UIMenu");
	}

	#endregion
}
