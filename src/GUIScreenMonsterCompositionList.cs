/*
 * Shows a list of monsters to pick as materials for the composition base in
 * MonsterManager.monsterDataComposition, dimming monsters that cannot be picked and numbering
 * picks in the order they are made. ShowGUI resets every monster's state flags (skipped when
 * GUIMain.backMode is set), sets the pick limit, loads the shared list panel, builds the list,
 * then installs a touch handler that adds, pairs, removes or renumbers picks. The static
 * extendMode, allMode and SelectBehavior outlive any one screen instance and steer both the list
 * contents and the pick limit. A touched monster flagged isNikotama is picked together with a
 * partner found by CheckData, as a pair of two picks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenMonsterCompositionList : GUIScreenMultiView
{
	public static GUIScreenMonsterCompositionList instance;
	private static bool bIsMonsterListInit;

	private GUIScrollPopDwBtn gUIScrollPopDwBtn;

	private GUIMonsterBottomComposition bottomComposition;

	/// <summary>
	/// Partner id found for the base monster in InitMonsterDataState, where zero or less means
	/// none; a positive value excludes the base and this partner when a partner is looked up for a
	/// touched monster.
	/// </summary>
	private int nikotamaPartneIdForBase;

	private static MonsterSelectBehaviour selectBehavior = MonsterSelectBehaviour.EnhanceAll;

	/// <summary>
	/// When true the pick limit is 100000 and single picks leave the screen open; when false the
	/// limit is 5 and a same-skill pick or a confirmed pair returns to the previous screen.
	/// </summary>
	public static bool extendMode = true;
	/// <summary>
	/// Only read in extended mode, where true builds the full EnhanceAll list instead of the base
	/// class list.
	/// </summary>
	public static bool allMode = true;

	/// <summary>
	/// Adds to each panel's scroll bounds, so repeated calls accumulate, while the pop-down button
	/// offset is overwritten with max.
	/// </summary>
	public void ModifyListView(float max, float min)
	{
		foreach (GameObject listPanel in this.multilistViewObject)
		{
			if (listPanel != null)
			{
				GUISelectPanel panel = listPanel.GetComponent<GUISelectPanel>();
				if (panel != null)
				{
					panel.maxLocate += max;
					panel.minLocate += min;
				}
			}
		}
		if (this.gUIScrollPopDwBtn != null)
		{
			this.gUIScrollPopDwBtn.y_offset = max;
		}
	}

	/// <summary>
	/// instance is published before base.Awake runs, and the bottom bar is read from borderBottom
	/// only afterwards.
	/// </summary>
	protected override void Awake()
	{
		if (!GUIScreenMonsterCompositionList.bIsMonsterListInit)
		{
			GUIScreenMonsterCompositionList.bIsMonsterListInit = true;
		}
		GUIScreenMonsterCompositionList.instance = this;
		base.Awake();
		this.bottomComposition = this.borderBottom.GetComponent<GUIMonsterBottomComposition>();
	}

	/// <summary>
	/// In extended mode the scroll position is reset only for EnhanceMaterial, EnhanceRare1to2 and
	/// EnhanceAll, and with allMode set the bh and useLastPanel arguments are ignored in favour of
	/// SelectBehavior.
	/// </summary>
	public override void BuildMonsterList(MonsterSelectBehaviour bh = MonsterSelectBehaviour.All, bool useLastPanel = false)
	{
		if (this.bottomComposition != null)
		{
			// The bottom composition bar is put to sleep and released from staying up before any
			// rebuild.
			this.bottomComposition.stayUp = false;
			this.bottomComposition.Sleep();
		}
		if (GUIScreenMonsterCompositionList.extendMode)
		{
			MonsterSelectBehaviour selectBehavior = GUIScreenMonsterCompositionList.SelectBehavior;
			if (selectBehavior != MonsterSelectBehaviour.EnhanceMaterial)
			{
				if (selectBehavior != MonsterSelectBehaviour.EnhanceRare1to2)
				{
					if (selectBehavior == MonsterSelectBehaviour.EnhanceAll)
					{
						this.multilistViewObject[0].GetComponent<GUISelectPanelMonster>().ResetScrollPos();
					}
				}
				else
				{
					this.multilistViewObject[0].GetComponent<GUISelectPanelMonster>().ResetScrollPos();
				}
			}
			else
			{
				this.multilistViewObject[0].GetComponent<GUISelectPanelMonster>().ResetScrollPos();
			}
			if (!GUIScreenMonsterCompositionList.allMode)
			{
				base.BuildMonsterList(bh, useLastPanel);
			}
			else
			{
				// Starts from the full EnhanceAll list and reorders it for the two filtered
				// behaviours; any other behaviour keeps the EnhanceAll order.
				List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.EnhanceAll, true);
				MonsterSelectBehaviour selectBehavior2 = GUIScreenMonsterCompositionList.SelectBehavior;
				if (selectBehavior2 != MonsterSelectBehaviour.EnhanceMaterial)
				{
					if (selectBehavior2 == MonsterSelectBehaviour.EnhanceRare1to2)
					{
						monsterList = MonsterManager.ArrangeEnhanceRare1to2(monsterList);
					}
				}
				else
				{
					monsterList = MonsterManager.ArrangeEnhanceMaterial(monsterList);
				}
				this.multilistViewObject[0].GetComponent<GUISelectPanelMonster>().AllBuild(monsterList, null);
			}
		}
		else
		{
			base.BuildMonsterList(bh, useLastPanel);
		}
	}

	/// <summary>
	/// Does nothing unless "UIMonsterCompositionList" is loaded; otherwise the loaded panel fills
	/// slot 0 of multilistViewObject, which BuildMonsterList reads.
	/// </summary>
	private void SetCommonUI()
	{
		if (GUIManager.IsLoadedGUI("UIMonsterCompositionList"))
		{
			GameObject listPanel = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", base.gameObject);
			if (listPanel == null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
				return;
			}
			Vector3 localPosition = listPanel.transform.localPosition;
			// The -16 x offset is also stored as the collider's original position, so later resets
			// of the collider return to the shifted place.
			localPosition.x = -16f;
			listPanel.transform.localPosition = localPosition;
			GUICollider panelCollider = listPanel.GetComponent<GUICollider>();
			panelCollider.SetOriginalPos(localPosition);
			listPanel.GetComponent<GUISelectPanelParts>().SetParentListView(base.gameObject);
			if (this.multilistViewObject.Count <= 0)
			{
				this.multilistViewObject.Add(listPanel);
			}
			else
			{
				this.multilistViewObject[0] = listPanel;
			}
		}
	}

	/// <summary>
	/// Flags are cleared first and then rebuilt. Extended mode also clears pick numbers, while the
	/// other mode keeps them, so the later dimming still sees earlier picks.
	/// </summary>
	public void InitMonsterDataState()
	{
		if (GUIScreenMonsterCompositionList.extendMode)
		{
			MonsterManager.ClearMonsterDataStateFlag();
		}
		else
		{
			MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
		}
		MonsterManager.SetAllMonsterDataStateFlagSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless();
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllSameSkill(MonsterManager.monsterDataComposition.skillId);
		MonsterManager.SetAllMonsterDataStateFlagEvolveMax();
		MonsterManager.SetAllMonsterDataStateFlagEnhanceMax();
		// The base is dimmed so it cannot be chosen as its own material, and its partner, if one
		// exists, is dimmed too.
		MonsterManager.monsterDataComposition.dimmedMonster = true;
		MonsterManager.SetAllMonsterDataStateFlagEnhanceDimmMaxBySameSkill(MonsterManager.monsterDataComposition);
		this.nikotamaPartneIdForBase = CheckData.CheckNikotamaPartnerMonsterForEnhance(MonsterManager.monsterDataComposition.uniqueID, false);
		if (this.nikotamaPartneIdForBase > 0)
		{
			MonsterManager.GetMonsterData(this.nikotamaPartneIdForBase).dimmedMonster = true;
		}
		List<MonsterData> selectMonsterList = MonsterManager.GetSelectMonsterList();
		// With a pair picked (first pick isNikotama and exactly two picks) or a first pick sharing
		// the base skill, every unpicked monster is dimmed; otherwise only same-skill and nikotama
		// monsters are.
		if (selectMonsterList.Count > 0)
		{
			if (selectMonsterList[0].isNikotama && selectMonsterList.Count == 2)
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
			}
			else if (selectMonsterList[0].skillId == MonsterManager.monsterDataComposition.skillId)
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
			}
			else
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill(MonsterManager.monsterDataComposition.skillId);
				MonsterManager.SetAllMonsterDataStateFlagInNikotama();
			}
		}
		MonsterManager.SetAllMonsterDataStateFlagInFavorite();
		MonsterManager.IconSetMonsterData(MonsterManager.GetMonsterDataS(), MonsterManager.sortBehaviour, true);
	}

	public static MonsterSelectBehaviour SelectBehavior
	{
		get
		{
			return GUIScreenMonsterCompositionList.selectBehavior;
		}
		set
		{
			GUIScreenMonsterCompositionList.selectBehavior = value;
		}
	}

	/// <summary>
	/// Flags are set before the panel loads and the list builds, and the touch handler is replaced
	/// on every show.
	/// </summary>
	public override void ShowGUI()
	{
		MonsterManager.iCONInformation = MonsterICONInformation.HP;
		if (!GUIMain.backMode)
		{
			this.InitMonsterDataState();
		}
		if (GUIScreenMonsterCompositionList.extendMode)
		{
			// Extended mode starts each show with no numbered picks.
			MonsterManager.MonsterSellMax = 100000;
			MonsterManager.ClearMonsterDataNumberSelect();
		}
		else
		{
			MonsterManager.MonsterSellMax = 5;
		}
		this.SetCommonUI();
		GUISortBehaviourButton.monsterSelectBehaviour = GUIScreenMonsterCompositionList.SelectBehavior;
		this.BuildMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, false);
		// Only in extended, non-all mode and only for the two filtered behaviours, the filtered
		// list is passed to SetAllMonsterDataNumberSelect after the build.
		if (GUIScreenMonsterCompositionList.extendMode && !GUIScreenMonsterCompositionList.allMode)
		{
			MonsterSelectBehaviour selectBehavior = GUIScreenMonsterCompositionList.SelectBehavior;
			if (selectBehavior == MonsterSelectBehaviour.EnhanceMaterial || selectBehavior == MonsterSelectBehaviour.EnhanceRare1to2)
			{
				List<MonsterData> monsterList = MonsterManager.GetMonsterList(GUIScreenMonsterCompositionList.SelectBehavior, true);
				MonsterManager.SetAllMonsterDataNumberSelect(monsterList);
			}
		}
		GUIListPartMonster.SetIconFlashType_ALL();
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();

		// Touches on dimmed monsters are ignored. A nikotama touch with no picks starts the pair
		// flow, an unpicked monster gets the next number, and a picked monster is deselected.
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			if (monster.dimmedMonster)
			{
				return;
			}
			List<MonsterData> mds = MonsterManager.GetSelectMonsterList();
			if (monster.isNikotama && mds.Count <= 0)
			{
				int mnum;
				// With a base partner present, the base and that partner are excluded from the
				// search.
				if (this.nikotamaPartneIdForBase <= 0)
				{
					mnum = CheckData.CheckNikotamaPartnerMonster(monster.uniqueID, null);
				}
				else
				{
					int[] exc = new int[]
					{
						MonsterManager.monsterDataComposition.uniqueID,
						this.nikotamaPartneIdForBase
					};
					mnum = CheckData.CheckNikotamaPartnerMonster(monster.uniqueID, exc);
				}
				// A result equal to the base id or 0 shows the no-match dialog, -2 the favourite
				// dialog, -1 the party dialog; any other id opens a confirmation with both
				// monsters.
				if (mnum == MonsterManager.monsterDataComposition.uniqueID)
				{
					GUIMain.ShowCommonDialog(null, "NikotamaEnhanceNoMatchDialog", true);
				}
				else if (mnum == -2)
				{
					GUIMain.ShowCommonDialog(null, "NikotamaEnhanceInFavoriteDialog", true);
				}
				else if (mnum == -1)
				{
					GUIMain.ShowCommonDialog(null, "NikotamaEnhanceInPartyDialog", true);
				}
				else if (mnum == 0)
				{
					GUIMain.ShowCommonDialog(null, "NikotamaEnhanceNoMatchDialog", true);
				}
				else
				{
					List<MonsterData> list = new List<MonsterData>();
					list.Add(monster);
					list.Add(MonsterManager.GetMonsterData(mnum));
					GUIMain.ShowMonsterEnhanceNikotamaDialog(delegate(int x)
					{
						// A choice of 0 picks both as a pair with numNumberSelect 2; any other
						// choice rebuilds the state to drop the attempt.
						if (x == 0)
						{
							mds.Add(monster);
							mds.Add(MonsterManager.GetMonsterData(mnum));
							MonsterManager.SetSelectMonsterList(mds);
							MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
							MonsterManager.numNumberSelect = 2;
							if (!GUIScreenMonsterCompositionList.extendMode)
							{
								GUIMain.BackScreen(true);
							}
						}
						else
						{
							this.InitMonsterDataState();
						}
					}, list, true);
				}
			}
			else if (monster.numberSelect <= 0)
			{
				// The new number is one above the highest existing one; with picks 1 and 2 present
				// the monster gets 3. Nothing happens once the highest reaches MonsterSellMax.
				int highestNumber = 0;
				foreach (MonsterData monsterData in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
				{
					if (monsterData.numberSelect > highestNumber)
					{
						highestNumber = monsterData.numberSelect;
					}
				}
				if (highestNumber < MonsterManager.MonsterSellMax)
				{
					// A same-skill pick dims every other monster, so it stays the only pick.
					if (monster.skillId == MonsterManager.monsterDataComposition.skillId)
					{
						MonsterManager.numNumberSelect = 1;
						monster.numberSelect = highestNumber + 1;
						MonsterManager.numNumberSelect = highestNumber + 1;
						MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
						if (!GUIScreenMonsterCompositionList.extendMode)
						{
							GUIMain.BackScreen(true);
						}
					}
					else
					{
						monster.numberSelect = highestNumber + 1;
						MonsterManager.numNumberSelect = highestNumber + 1;
						MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill(MonsterManager.monsterDataComposition.skillId);
						MonsterManager.SetAllMonsterDataStateFlagInNikotama();
						// Reaching the limit returns at once; in the non-extended mode that is the
						// fifth pick.
						if (highestNumber + 1 == MonsterManager.MonsterSellMax)
						{
							GUIMain.BackScreen(true);
						}
					}
				}
			}
			else
			{
				// Deselecting either half of a pair clears every pick and rebuilds the state.
				if (monster.isNikotama && mds.Count == 2)
				{
					monster.numberSelect = -1;
					foreach (MonsterData monsterData in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
					{
						monsterData.numberSelect = -1;
					}
					MonsterManager.numNumberSelect = 0;
					
					this.InitMonsterDataState();
				}
				else
				{
					// Later numbers close the gap: with picks 1, 2 and 3, removing 2 turns 3 into
					// 2 and leaves numNumberSelect at 2.
					MonsterManager.numNumberSelect = 0;
					int numberSelect = monster.numberSelect;
					monster.numberSelect = -1;
					foreach (MonsterData monsterData in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
					{
						if (monsterData.numberSelect > 0)
						{
							MonsterManager.numNumberSelect++;
						}
						if (monsterData.numberSelect > numberSelect)
						{
							monsterData.numberSelect--;
						}
					}
				}
				// Once no picks remain the state is rebuilt so the dimming from earlier picks is
				// lifted.
				if (MonsterManager.numNumberSelect == 0)
				{
					this.InitMonsterDataState();
				}
			}
		};

		// The scroll button is taken from the panel only after SetCommonUI has loaded it, and is
		// later used by ModifyListView.
		if (this.multilistViewObject.Count > 0)
		{
			GUISelectPanelParts panelParts = this.multilistViewObject[0].GetComponent<GUISelectPanelParts>();
			if (panelParts != null)
			{
				this.gUIScrollPopDwBtn = panelParts.scrollPopDwBtn;
			}
		}
	}

	/// <summary>
	/// Extended mode drops its picks on leaving; the other mode keeps them for the previous screen.
	/// </summary>
	public static void Return()
	{
		if (GUIScreenMonsterCompositionList.extendMode)
		{
			MonsterManager.ClearMonsterDataNumberSelect();
		}
		GUIMain.BackScreen(true);
	}
}
