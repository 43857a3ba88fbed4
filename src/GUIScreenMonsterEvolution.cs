/*
 * Shows a list of monsters that can be chosen for evolution. ShowGUI rebuilds the monsters' state
 * flags, loads the shared list panel, builds the list with the Evolution behaviour and installs a
 * touch handler. A touch stores the monster as the current selection, computes evolution data, and
 * opens the evolution confirmation screen only when MonsterManager.monsterDataSelections is
 * non-empty.
 */
using System;
using UnityEngine;

public class GUIScreenMonsterEvolution : GUIScreenMultiView
{
	private static bool bIsMonsterListInit;
	public GUISelectPanelMonster selectPanelMonster;
	public static GUIScreenMonsterEvolution instance = null;

	/// <summary>
	/// The sort order is fixed before base.Awake, and instance is replaced by each newly awakened
	/// screen.
	/// </summary>
	protected override void Awake()
	{
		MonsterManager.sortBehaviour = 8;
		if (!GUIScreenMonsterEvolution.bIsMonsterListInit)
		{
			GUIScreenMonsterEvolution.bIsMonsterListInit = true;
		}
		GUIScreenMonsterEvolution.instance = this;
		base.Awake();
	}

	/// <summary>
	/// Unlike the composition list, the panel loads unconditionally, gets a zero vertical border,
	/// and is also kept in selectPanelMonster.
	/// </summary>
	private void SetCommonUI()
	{
		GameObject listPanel = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", base.gameObject);
		if (listPanel == null)
		{
			Debug.LogError("CommonUI Parts Load Failed!!");
			return;
		}
		listPanel.GetComponent<GUISelectPanelMonster>().verticalBorder = 0f;
		this.selectPanelMonster = listPanel.GetComponent<GUISelectPanelMonster>();
		Vector3 localPosition = listPanel.transform.localPosition;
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

	/// <summary>
	/// All flags are cleared and then rebuilt in this order, ending with favourites, before the
	/// list is built.
	/// </summary>
	public void InitMonsterDataState()
	{
		MonsterManager.ClearMonsterDataStateFlag();
		MonsterManager.SetAllMonsterDataStateFlagSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagParty();
		MonsterManager.SetAllMonsterDataStateFlagPartyEndless();
		MonsterManager.SetAllMonsterDataStateFlagPartyAtack__Coloss();
		MonsterManager.SetAllMonsterDataStateFlagPartyDefence__Coloss();
		MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagInEvolveMax();
		MonsterManager.SetAllMonsterDataStateFlagEnhanceMax();
		MonsterManager.SetAllMonsterDataStateFlagInNonEvolve();
		MonsterManager.SetAllMonsterDataStateFlagFavorite();
	}

	public override void ShowGUI()
	{
		this.InitMonsterDataState();
		this.SetCommonUI();
		GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.Evolution;
		this.BuildMonsterList(GUISortBehaviourButton.monsterSelectBehaviour, false);
		GUIListPartMonster.SetIconFlashType_ALL_FOR_EVOLVE();
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();

		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			// The selection is stored before SetAllEvolveDatas runs; if monsterDataSelections
			// stays empty the touch does nothing else.
			MonsterManager.monsterDataSelection = monster;

			MonsterManager.SetAllEvolveDatas();
			
			if (MonsterManager.monsterDataSelections.Count > 0)
			{
				MonsterCompositionDialog.compositionMonsters = monster;
				GUIMain.ReqScreen("UIMonsterEvolutionConfirmation", true);
			}
		};
	}

	/// <summary>
	/// Leaves for the map and hides the shared base background.
	/// </summary>
	public void JobButtonTouched()
	{
		GUIMain.ReqScreen("GameMap", true);
		GUIFace.GetBaseBG().SetActive(false);
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	public static void ReturnToBack()
	{
		GUIMain.BackScreen(true);
	}
}
