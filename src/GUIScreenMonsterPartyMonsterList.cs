/*
 * Lets the player choose monsters for one party, either a single monster for the slot at
 * partyLocation or a numbered multi-selection that fills the whole party. The party list is one of
 * three (normal, colosseum attack, colosseum defence), picked each time from
 * GUIScreenPartyBase.PartyType and indexed by the static partyNum. ShowGUI recomputes per-monster
 * state flags through InitMonsterDataState, builds the list panel and installs a touch handler
 * into MonsterManager.monsterIconTouchEnded. That handler either renumbers the multi-selection or
 * writes the touched monster into the party and returns to the previous screen. Update shows the
 * Select and Clear buttons while at least one monster is numbered, and DoOnClicked writes that
 * selection into the party behind a confirmation dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenMonsterPartyMonsterList : GUIScreenMonsterSelectView
{
	/// <summary>
	/// Set in Awake before base.Awake runs and cleared in OnDestroy, so it is null whenever no
	/// instance of the screen is alive.
	/// </summary>
	public static GUIScreenMonsterPartyMonsterList instance;

	/// <summary>
	/// Index into whichever party list PartyType selects; ShowGUI range-checks it only on the
	/// single-selection path.
	/// </summary>
	public static int partyNum;

	public static int ExchangeCost;

	/// <summary>
	/// On the single-selection path the cost lock limit is RemainCost + ExchangeCost, so with the
	/// default 100 and an ExchangeCost of 12 the limit passed on is 112.
	/// </summary>
	public static int RemainCost = 100;

	/// <summary>
	/// When non-null, a single-selection touch goes through PartyChangeDialog instead of writing at
	/// once. In defence mode it also hides the remove entry while the party total is 1 or less.
	/// </summary>
	public static MonsterData beforeChangeMonster;

	private static bool bIsMonsterListInit;

	private GameObject goSelectButton;

	private GameObject goClearButton;

	/// <summary>
	/// Guards the one-time capture of the panel's original scroll limits in UpdateSelect.
	/// </summary>
	private bool IsBtnInit;

	private float orgMaxLocate;

	private float orgMinLocate;

	private GameObject m_PartyCheckObj;

	public static bool IsMultipleSelect;

	/// <summary>
	/// Becomes true in ShowGUI; until then Update leaves the multi-select buttons untouched.
	/// </summary>
	private bool IsShowed;

	protected override void Awake()
	{
		if (!bIsMonsterListInit)
		{
			bIsMonsterListInit = true;
		}
		instance = this;
		base.Awake();
		// Only direct children of MonsterBottom are searched, and both buttons start hidden until
		// UpdateSelect finds a numbered monster.
		foreach (Transform child in base.transform)
		{
			if (child.name == "MonsterBottom")
			{
				foreach (Transform grandChild in child)
				{
					if (grandChild.name == "SelectButton")
					{
						goSelectButton = grandChild.gameObject;
						goSelectButton.SetActive(false);
					}
					if (grandChild.name == "ClearButton")
					{
						goClearButton = grandChild.gameObject;
						goClearButton.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Outside multi-select mode both buttons are forced off every frame, whatever UpdateSelect set
	/// earlier.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (IsMultipleSelect)
		{
			if (IsShowed)
			{
				UpdateSelect();
			}
		}
		else
		{
			goSelectButton.SetActive(false);
			goClearButton.SetActive(false);
		}
	}

	/// <summary>
	/// The original maxLocate is cached once and every later value is derived from it. Adding 100
	/// to the live value would make it grow each frame; instead it alternates between the original
	/// and original + 100 as the selection count crosses zero.
	/// </summary>
	private void UpdateSelect()
	{
		if (!(multilistViewObject[0] == null))
		{
			GUISelectPanelMonster listPanel = multilistViewObject[0].GetComponent<GUISelectPanelMonster>();
			if (!(listPanel == null))
			{
				if (!IsBtnInit)
				{
					orgMaxLocate = listPanel.maxLocate;
					orgMinLocate = listPanel.minLocate;
					IsBtnInit = true;
				}
				if (MonsterManager.numNumberSelect > 0)
				{
					goSelectButton.SetActive(true);
					goClearButton.SetActive(true);
					listPanel.maxLocate = orgMaxLocate + 100f;
				}
				else
				{
					goSelectButton.SetActive(false);
					goClearButton.SetActive(false);
					listPanel.maxLocate = orgMaxLocate;
				}
			}
		}
	}

	private void DoOnClicked()
	{
		List<MonsterParty> parties = null;
		switch (GUIScreenPartyBase.PartyType)
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			parties = MonsterManager.GetMonsterParty();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			parties = MonsterManager.GetMonsterPartyAtack();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			parties = MonsterManager.GetMonsterPartyDefence();
			break;
		}
		// Writes the selection into the party in selection order and nulls any trailing slots.
		// Selecting fewer monsters than the party holds empties the rest. This mutates the stored
		// party before the check dialog confirms; a cancel puts the earlier members back.
		List<MonsterData> monsterData = parties[partyNum].monsterData;
		List<MonsterData> selectMonsterList = MonsterManager.GetSelectMonsterList();
		// A copy taken before the overwrite below. The cancel action restores from it, bounded by
		// both counts.
		List<MonsterData> prevMonsterData = new List<MonsterData>(monsterData);
		for (int i = 0; i < monsterData.Count; i++)
		{
			if (i < selectMonsterList.Count)
			{
				monsterData[i] = selectMonsterList[i];
			}
			else
			{
				monsterData[i] = null;
			}
		}
		m_PartyCheckObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", base.gameObject);
		ColosseumPartyCheckView checkView = m_PartyCheckObj.GetComponent<ColosseumPartyCheckView>();
		// The first action runs on confirm and leaves the screen with partyChanged set. The second
		// action drops the dialog reference and restores the party.
		checkView.GetComponent<ColosseumPartyCheckView>().SetButtonAction(delegate
		{
			m_PartyCheckObj = null;
			GUIMain.BackScreen(true);
			GUIScreenPartyBase.partyChanged = true;
		}, delegate
		{
			m_PartyCheckObj = null;
			for (int i = 0; i < monsterData.Count && i < prevMonsterData.Count; i++)
			{
				monsterData[i] = prevMonsterData[i];
			}
		});
		checkView.CheckMonsterList(ColosseumPartyCheckView.TYPE.CHANGE, monsterData);
	}

	/// <summary>
	/// Sets every monster's numberSelect to -1 and the count to 0. It then reapplies the flags with
	/// keepNumber true, which keeps the now-empty numbering instead of reseeding it, and redraws
	/// the icons and totals.
	/// </summary>
	private void OnClickedClear()
	{
		MonsterManager.numNumberSelect = 0;
		foreach (MonsterData listedMonster in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
		{
			listedMonster.numberSelect = -1;
		}
		InitMonsterDataState(true);
		monsters = MonsterManager.GetSelectMonsterList();
		ShowIcons();
		UpdateParams();
	}

	protected override void SetCommonUI()
	{
		// Runs only when one of the two party-list prefabs is loaded; otherwise even the base
		// setup is skipped.
		if (!(!GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList") && !GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList_Colosseum")))
		{
			base.SetCommonUI();
			if (GUIScreenPartyBase.PartyType != GUIScreenPartyBase.PARTY_TYPE.NORMAL)
			{
				DrawClip faceClip = GUIFace.GetDrawClip();
				DrawClip indicatorClip = GUIFaceIndicator.GetDrawClip();
				GameObject faceClipCopy = null;
				GameObject indicatorClipCopy = null;
				// Colosseum modes clone the face and indicator clips under this screen. The face
				// copy is moved down and the indicator copy up by GUIMain.VerticalSpaceSize.
				if (faceClip.gameObject != null)
				{
					faceClipCopy = (UnityEngine.Object.Instantiate(faceClip.gameObject) as GameObject);
					faceClipCopy.SetActive(true);
					faceClipCopy.transform.parent = base.transform;
					Vector3 facePosition = faceClipCopy.transform.localPosition;
					facePosition.y -= GUIMain.VerticalSpaceSize;
					faceClipCopy.transform.localPosition = facePosition;
				}
				if (indicatorClip.gameObject != null)
				{
					indicatorClipCopy = (UnityEngine.Object.Instantiate(indicatorClip.gameObject) as GameObject);
					indicatorClipCopy.SetActive(true);
					indicatorClipCopy.transform.parent = base.transform;
					Vector3 indicatorPosition = indicatorClipCopy.transform.localPosition;
					indicatorPosition.y += GUIMain.VerticalSpaceSize;
					indicatorClipCopy.transform.localPosition = indicatorPosition;
				}
				GameObject headerObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", base.gameObject);
				GUIColosseumHeader header = headerObject.GetComponent<GUIColosseumHeader>();
				header.SetTitle("バトルコロシアム");
				header.SetActiveResult(true);
				// The list, both clones and MonsterBorderBG are all moved by this same z offset so
				// their relative depth stays unchanged.
				float depthOffset = -820f;
				if (multilistViewObject[0] != null)
				{
					Vector3 listPosition = multilistViewObject[0].transform.localPosition;
					listPosition.z += depthOffset;
					multilistViewObject[0].transform.localPosition = listPosition;
					GUICollider listCollider = multilistViewObject[0].GetComponent<GUICollider>();
					// The collider is told the moved position, so its stored original position
					// matches where the list now sits.
					listCollider.SetOriginalPos(listPosition);
				}
				if (faceClipCopy != null)
				{
					Vector3 facePosition = faceClipCopy.transform.localPosition;
					facePosition.z += depthOffset;
					faceClipCopy.transform.localPosition = facePosition;
				}
				if (indicatorClipCopy != null)
				{
					Vector3 indicatorPosition = indicatorClipCopy.transform.localPosition;
					indicatorPosition.z += depthOffset;
					indicatorClipCopy.transform.localPosition = indicatorPosition;
				}
				foreach (Transform child in base.transform)
				{
					if (child.name == "MonsterBorder")
					{
						foreach (Transform grandChild in child)
						{
							if (grandChild.name == "MonsterBorderBG")
							{
								Vector3 borderPosition = grandChild.gameObject.transform.localPosition;
								borderPosition.z += depthOffset;
								grandChild.gameObject.transform.localPosition = borderPosition;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds every monster's state flags from scratch. When keepNumber is true the existing
	/// numberSelect values survive the clear, which lets the touch handler and OnClickedClear
	/// re-evaluate locks without losing the current order.
	/// </summary>
	public void InitMonsterDataState(bool keepNumber = false)
	{
		if (keepNumber)
		{
			MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
		}
		else
		{
			MonsterManager.ClearMonsterDataStateFlag();
		}
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve();
		// In colosseum modes the other side's party flags (defence when editing attack, attack
		// when editing defence) are applied as well as this side's.
		if (IsMultipleSelect)
		{
			// Only a fresh entry (keepNumber false) calls the NumSelect variants for the edited
			// party. Re-evaluations after a touch skip them so the user's numbering is not
			// overwritten.
			if (!keepNumber)
			{
				switch (GUIScreenPartyBase.PartyType)
				{
				case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
					MonsterManager.SetAllMonsterDataStateFlagMyPartyNumSelect(partyNum);
					break;
				case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
					MonsterManager.SetAllMonsterDataStateFlagMyPartyAtackNumSelect(partyNum);
					MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
					break;
				case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
					MonsterManager.SetAllMonsterDataStateFlagMyPartyDefenceNumSelect(partyNum);
					MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
					break;
				}
			}
			else
			{
				switch (GUIScreenPartyBase.PartyType)
				{
				case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
					MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
					break;
				case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
					MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
					break;
				}
			}
			// Multi-select derives its cost limit from the remaining cost computed over the
			// current state, not from the static RemainCost and ExchangeCost.
			MonsterManager.SetAllMonsterDataStateMaxCostInLockWithOutSelect(MonsterManager.GetAllMonsterDataStateRemainCost());
		}
		else
		{
			switch (GUIScreenPartyBase.PartyType)
			{
			case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
				MonsterManager.SetAllMonsterDataStateFlagMyParty(partyNum);
				break;
			case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
				MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
				MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
				break;
			case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
				MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
				MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
				break;
			}
			MonsterManager.SetAllMonsterDataStateMaxCostInLock(RemainCost + ExchangeCost);
		}
		MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
		MonsterManager.SetAllMonsterDataStateFlagFavorite();
		// Pushes the recomputed flags to the icons using the current sort order.
		MonsterManager.IconSetMonsterData(MonsterManager.GetMonsterDataS(), MonsterManager.sortBehaviour, true);
	}

	public override void ShowGUI()
	{
		IsShowed = true;
		// When returning to this screen with backMode set, the flags are left as they were, so an
		// in-progress selection is not rebuilt.
		if (!GUIMain.backMode)
		{
			InitMonsterDataState();
			// If the restored count already equals MonsterSellMaxParty, unselected monsters are
			// dimmed at once.
			if (MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
			}
		}
		List<MonsterParty> parties = null;
		switch (GUIScreenPartyBase.PartyType)
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			parties = MonsterManager.GetMonsterParty();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			parties = MonsterManager.GetMonsterPartyAtack();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			parties = MonsterManager.GetMonsterPartyDefence();
			break;
		}
		// Multi-select shows the current numbered selection; single selection shows the party's
		// present members, and only when partyNum is in range.
		if (IsMultipleSelect)
		{
			monsters = MonsterManager.GetSelectMonsterList();
		}
		else if (partyNum >= 0 && partyNum < parties.Count)
		{
			monsters = parties[partyNum].monsterData;
		}
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
		if (multilistViewObject != null)
		{
			foreach (GameObject viewObject in multilistViewObject)
			{
				if (viewObject == null || !viewObject.name.EndsWith("Panel"))
				{
					continue;
				}
				GUISelectPanelMonster listPanel = viewObject.GetComponent<GUISelectPanelMonster>();
				if (listPanel == null)
				{
					continue;
				}
				// The remove entry is offered in single selection only. In defence mode it is also
				// withheld when a monster is being replaced in a party whose total is 1 or less.
				if (!IsMultipleSelect)
				{
					if (GUIScreenPartyBase.PartyType == GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE)
					{
						MonsterParty monsterParty = MonsterManager.GetMonsterPartyDefence()[partyNum];
						if (beforeChangeMonster != null && monsterParty.total <= 1)
						{
							listPanel.haveRemovePanel = false;
						}
						else
						{
							listPanel.haveRemovePanel = true;
						}
					}
					else
					{
						listPanel.haveRemovePanel = true;
					}
				}
				else
				{
					listPanel.haveRemovePanel = false;
				}
				listPanel.initLocation = true;
				List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, true);
				lastPanel = monsterList;
				if (TotalParamEnable)
				{
					listPanel.ParamPartsOfs = 75f;
				}
				else
				{
					listPanel.ParamPartsOfs = 0f;
				}
				// With flag true, the remove callback nulls the party slot at partyLocation, marks
				// the party changed and goes back.
				listPanel.AllBuild(monsterList, delegate(Touch t, Vector2 pos, bool flag)
				{
					if (flag)
					{
						List<MonsterParty> currentParties = null;
						switch (GUIScreenPartyBase.PartyType)
						{
						case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
							currentParties = MonsterManager.GetMonsterParty();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
							currentParties = MonsterManager.GetMonsterPartyAtack();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
							currentParties = MonsterManager.GetMonsterPartyDefence();
							break;
						}
						currentParties[partyNum].monsterData[partyLocation] = null;
						GUIMain.BackScreen(true);
						GUIScreenPartyBase.partyChanged = true;
					}
				});
			}
		}
		if (IsMultipleSelect)
		{
			GUIListPartMonster.SetIconFlashType_MONSETR_LIST_PARTY_MUL();
		}
		else
		{
			GUIListPartMonster.SetIconFlashType_MONSETR_LIST_PARTY_SINGLE();
		}
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			// Touches on dimmed monsters are ignored entirely.
			if (!monster.dimmedMonster)
			{
				if (IsMultipleSelect)
				{
					// An unnumbered monster gets the highest current number plus one. With numbers
					// 1, 2 and 3 in use it gets 4 and the count becomes 4, unless the highest
					// number has already reached MonsterSellMax.
					if (monster.numberSelect <= 0)
					{
						int highestNumber = 0;
						foreach (MonsterData listedMonster in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
						{
							if (listedMonster.numberSelect > highestNumber)
							{
								highestNumber = listedMonster.numberSelect;
							}
						}
						if (highestNumber < MonsterManager.MonsterSellMax)
						{
							monster.numberSelect = highestNumber + 1;
							MonsterManager.numNumberSelect = highestNumber + 1;
							// Reaching MonsterSellMaxParty dims every unselected monster. Any
							// lower count reapplies the normal flags with the numbering kept.
							if (MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
							{
								MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
							}
							else
							{
								InitMonsterDataState(true);
							}
							monsters = MonsterManager.GetSelectMonsterList();
							ShowIcons();
							UpdateParams();
						}
					}
					else
					{
						// Deselecting closes the gap and recounts. With numbers 1, 2, 3 and 4 and
						// number 2 touched, that monster becomes -1, 3 becomes 2, 4 becomes 3 and
						// the count ends at 3. The count test sees each number before its
						// decrement, but a decremented number stays at least 1, so the result is
						// the same.
						MonsterManager.numNumberSelect = 0;
						int numberSelect = monster.numberSelect;
						monster.numberSelect = -1;
						foreach (MonsterData listedMonster in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
						{
							if (listedMonster.numberSelect >= 0)
							{
								MonsterManager.numNumberSelect++;
							}
							if (listedMonster.numberSelect > numberSelect)
							{
								listedMonster.numberSelect--;
							}
						}
						InitMonsterDataState(true);
						monsters = MonsterManager.GetSelectMonsterList();
						ShowIcons();
						UpdateParams();
					}
				}
				else if (beforeChangeMonster != null)
				{
					PartyChangeDialog.pDataBefore = beforeChangeMonster;
					PartyChangeDialog.pDataAfter = monster;
					PartyChangeDialog.act_ChangeParty = delegate
					{
						List<MonsterParty> currentParties = null;
						switch (GUIScreenPartyBase.PartyType)
						{
						case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
							currentParties = MonsterManager.GetMonsterParty();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
							currentParties = MonsterManager.GetMonsterPartyAtack();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
							currentParties = MonsterManager.GetMonsterPartyDefence();
							break;
						}
						currentParties[partyNum].monsterData[partyLocation] = monster;
						GUIMain.BackScreen(true);
						GUIScreenPartyBase.partyChanged = true;
					};
					GUIMain.ShowCommonDialog(null, "PartyChangeDialog", true);
				}
				else
				{
					// With no monster being replaced, the touched monster goes straight into the
					// slot and the screen closes.
					List<MonsterParty> currentParties = null;
					switch (GUIScreenPartyBase.PartyType)
					{
					case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
						currentParties = MonsterManager.GetMonsterParty();
						break;
					case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
						currentParties = MonsterManager.GetMonsterPartyAtack();
						break;
					case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
						currentParties = MonsterManager.GetMonsterPartyDefence();
						break;
					}
					currentParties[partyNum].monsterData[partyLocation] = monster;
					GUIMain.BackScreen(true);
					GUIScreenPartyBase.partyChanged = true;
				}
			}
		};
	}

	/// <summary>
	/// Clears the static instance and resets GUIScreenPartyBase.partyChanging after the base
	/// teardown.
	/// </summary>
	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		GUIScreenPartyBase.partyChanging = false;
	}

	/// <summary>
	/// Requests the "UIMenu" screen.
	/// </summary>
	public static void ReturnToShopItems()
	{
		GUIMain.ReqScreen("UIMenu", true);
	}

	/// <summary>
	/// Returns to the previous screen through GUIMain.BackScreen(true), the same call the
	/// party-change paths use.
	/// </summary>
	private void ButtonBack()
	{
		GUIMain.BackScreen(true);
	}
}
