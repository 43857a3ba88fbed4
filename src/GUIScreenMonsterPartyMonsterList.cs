using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster picker for one party slot. Single mode replaces one position (partyLocation) of party
/// partyNum; multiple mode builds an ordered selection through MonsterData.numberSelect. The active
/// party list is chosen from GUIScreenPartyBase.PartyType.
/// </summary>
public class GUIScreenMonsterPartyMonsterList : GUIScreenMonsterSelectView
{
	public static GUIScreenMonsterPartyMonsterList instance;

	public static int partyNum;

	public static int ExchangeCost;

	public static int RemainCost = 100;

	public static MonsterData beforeChangeMonster;

	private static bool bIsMonsterListInit;

	private GameObject goSelectButton;

	private GameObject goClearButton;

	private bool IsBtnInit;

	private float orgMaxLocate;

	private float orgMinLocate;

	private GameObject m_PartyCheckObj;

	public static bool IsMultipleSelect;

	private bool IsShowed;

	protected override void Awake()
	{
		if (!bIsMonsterListInit)
		{
			bIsMonsterListInit = true;
		}
		instance = this;
		base.Awake();
		foreach (Transform item in base.transform)
		{
			if (item.name == "MonsterBottom")
			{
				foreach (Transform item2 in item)
				{
					if (item2.name == "SelectButton")
					{
						goSelectButton = item2.gameObject;
						goSelectButton.SetActive(false);
					}
					if (item2.name == "ClearButton")
					{
						goClearButton = item2.gameObject;
						goClearButton.SetActive(false);
					}
				}
			}
		}
	}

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
			// The select and clear buttons only exist in multiple mode, so they are forced off
			// every frame in single mode.
			goSelectButton.SetActive(false);
			goClearButton.SetActive(false);
		}
	}

	private void UpdateSelect()
	{
		if (!(multilistViewObject[0] == null))
		{
			GUISelectPanelMonster component = multilistViewObject[0].GetComponent<GUISelectPanelMonster>();
			if (!(component == null))
			{
				// The first captured maxLocate is the baseline. Capturing it again after the +100
				// would keep adding to the range.
				if (!IsBtnInit)
				{
					orgMaxLocate = component.maxLocate;
					orgMinLocate = component.minLocate;
					IsBtnInit = true;
				}
				if (MonsterManager.numNumberSelect > 0)
				{
					goSelectButton.SetActive(true);
					goClearButton.SetActive(true);
					// Extends the scroll range by 100 while the select and clear buttons are
					// visible, so the last row is not hidden behind them. The original value is
					// captured once and restored when nothing is selected.
					component.maxLocate = orgMaxLocate + 100f;
				}
				else
				{
					goSelectButton.SetActive(false);
					goClearButton.SetActive(false);
					component.maxLocate = orgMaxLocate;
				}
			}
		}
	}

	private void DoOnClicked()
	{
		List<MonsterParty> list = null;
		switch (GUIScreenPartyBase.PartyType)
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			list = MonsterManager.GetMonsterParty();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			list = MonsterManager.GetMonsterPartyAtack();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			list = MonsterManager.GetMonsterPartyDefence();
			break;
		}
		// Writes the selection into the party in selection order and nulls any trailing slots.
		// Selecting fewer monsters than the party holds empties the rest. This mutates the stored
		// party before the check dialog confirms; a cancel puts the earlier members back.
		List<MonsterData> monsterData = list[partyNum].monsterData;
		List<MonsterData> selectMonsterList = MonsterManager.GetSelectMonsterList();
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

	private void OnClickedClear()
	{
		// Clearing resets all numbers to -1 and the count to 0. InitMonsterDataState(true) is
		// passed so the reset is not overwritten by the party's stored order.
		MonsterManager.numNumberSelect = 0;
		foreach (MonsterData item in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
		{
			item.numberSelect = -1;
		}
		InitMonsterDataState(true);
		monsters = MonsterManager.GetSelectMonsterList();
		ShowIcons();
		UpdateParams();
	}

	protected override void SetCommonUI()
	{
		// Runs only when one of the two party list prefabs is loaded.
		if (!(!GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList") && !GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList_Colosseum")))
		{
			base.SetCommonUI();
			// Colosseum layouts copy the face and indicator clips, offset them vertically by
			// VerticalSpaceSize, and push them, the list and the border background back by 820 on
			// z. This keeps them behind the colosseum header.
			if (GUIScreenPartyBase.PartyType != GUIScreenPartyBase.PARTY_TYPE.NORMAL)
			{
				DrawClip drawClip = GUIFace.GetDrawClip();
				DrawClip drawClip2 = GUIFaceIndicator.GetDrawClip();
				GameObject gameObject = null;
				GameObject gameObject2 = null;
				if (drawClip.gameObject != null)
				{
					gameObject = (UnityEngine.Object.Instantiate(drawClip.gameObject) as GameObject);
					gameObject.SetActive(true);
					gameObject.transform.parent = base.transform;
					Vector3 localPosition = gameObject.transform.localPosition;
					localPosition.y -= GUIMain.VerticalSpaceSize;
					gameObject.transform.localPosition = localPosition;
				}
				if (drawClip2.gameObject != null)
				{
					gameObject2 = (UnityEngine.Object.Instantiate(drawClip2.gameObject) as GameObject);
					gameObject2.SetActive(true);
					gameObject2.transform.parent = base.transform;
					Vector3 localPosition2 = gameObject2.transform.localPosition;
					localPosition2.y += GUIMain.VerticalSpaceSize;
					gameObject2.transform.localPosition = localPosition2;
				}
				GameObject gameObject3 = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", base.gameObject);
				GUIColosseumHeader component = gameObject3.GetComponent<GUIColosseumHeader>();
				component.SetTitle("バトルコロシアム");
				component.SetActiveResult(true);
				float num = -820f;
				if (multilistViewObject[0] != null)
				{
					Vector3 localPosition3 = multilistViewObject[0].transform.localPosition;
					localPosition3.z += num;
					multilistViewObject[0].transform.localPosition = localPosition3;
					GUICollider component2 = multilistViewObject[0].GetComponent<GUICollider>();
					// The collider's original position must match the moved z, otherwise it would
					// snap the list back to the old depth.
					component2.SetOriginalPos(localPosition3);
				}
				if (gameObject != null)
				{
					Vector3 localPosition4 = gameObject.transform.localPosition;
					localPosition4.z += num;
					gameObject.transform.localPosition = localPosition4;
				}
				if (gameObject2 != null)
				{
					Vector3 localPosition5 = gameObject2.transform.localPosition;
					localPosition5.z += num;
					gameObject2.transform.localPosition = localPosition5;
				}
				foreach (Transform item in base.transform)
				{
					if (item.name == "MonsterBorder")
					{
						foreach (Transform item2 in item)
						{
							if (item2.name == "MonsterBorderBG")
							{
								Vector3 localPosition6 = item2.gameObject.transform.localPosition;
								localPosition6.z += num;
								item2.gameObject.transform.localPosition = localPosition6;
							}
						}
					}
				}
			}
		}
	}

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
		if (IsMultipleSelect)
		{
			// With keepNumber set, the player's current numbering must survive a refresh. Only the
			// other colosseum team's members are re-flagged, and the party's saved order is not
			// reloaded.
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
			// In multiple mode the cost limit comes from what the current selection leaves over,
			// so selected monsters are excluded from the lock.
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
			// In single mode the allowed cost is the remaining cost plus the cost of the monster
			// being swapped out. Example: with RemainCost 10 and ExchangeCost 15, any monster up
			// to cost 25 is allowed.
			MonsterManager.SetAllMonsterDataStateMaxCostInLock(RemainCost + ExchangeCost);
		}
		MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
		MonsterManager.SetAllMonsterDataStateFlagFavorite();
		MonsterManager.IconSetMonsterData(MonsterManager.GetMonsterDataS(), MonsterManager.sortBehaviour, true);
	}

	public override void ShowGUI()
	{
		IsShowed = true;
		// When returning to this screen, the flags and selection are left as they were instead of
		// being rebuilt.
		if (!GUIMain.backMode)
		{
			InitMonsterDataState();
			// Re-applies dimming when the screen opens with the party already full.
			if (MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
			}
		}
		List<MonsterParty> list = null;
		switch (GUIScreenPartyBase.PartyType)
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			list = MonsterManager.GetMonsterParty();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			list = MonsterManager.GetMonsterPartyAtack();
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			list = MonsterManager.GetMonsterPartyDefence();
			break;
		}
		// Multiple mode shows the current selection. Single mode shows the stored party, but only
		// when partyNum is a valid index.
		if (IsMultipleSelect)
		{
			monsters = MonsterManager.GetSelectMonsterList();
		}
		else if (partyNum >= 0 && partyNum < list.Count)
		{
			monsters = list[partyNum].monsterData;
		}
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
		if (multilistViewObject != null)
		{
			foreach (GameObject gameObject in multilistViewObject)
			{
				if (gameObject == null || !gameObject.name.EndsWith("Panel"))
				{
					continue;
				}
				GUISelectPanelMonster component = gameObject.GetComponent<GUISelectPanelMonster>();
				if (component == null)
				{
					continue;
				}
				if (!IsMultipleSelect)
				{
					// A defence party with one member or fewer cannot have that member removed
					// while swapping, so the remove panel is hidden.
					if (GUIScreenPartyBase.PartyType == GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE)
					{
						MonsterParty monsterParty = MonsterManager.GetMonsterPartyDefence()[partyNum];
						if (beforeChangeMonster != null && monsterParty.total <= 1)
						{
							component.haveRemovePanel = false;
						}
						else
						{
							component.haveRemovePanel = true;
						}
					}
					else
					{
						component.haveRemovePanel = true;
					}
				}
				else
				{
					component.haveRemovePanel = false;
				}
				component.initLocation = true;
				List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, true);
				lastPanel = monsterList;
				if (TotalParamEnable)
				{
					component.ParamPartsOfs = 75f;
				}
				else
				{
					component.ParamPartsOfs = 0f;
				}
				component.AllBuild(monsterList, delegate(Touch t, Vector2 pos, bool flag)
				{
					// The remove panel empties this slot and returns.
					if (flag)
					{
						List<MonsterParty> list2 = null;
						switch (GUIScreenPartyBase.PartyType)
						{
						case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
							list2 = MonsterManager.GetMonsterParty();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
							list2 = MonsterManager.GetMonsterPartyAtack();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
							list2 = MonsterManager.GetMonsterPartyDefence();
							break;
						}
						list2[partyNum].monsterData[partyLocation] = null;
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
			// Dimmed icons ignore touches.
			if (!monster.dimmedMonster)
			{
				if (IsMultipleSelect)
				{
					if (monster.numberSelect <= 0)
					{
						// The next number is one past the highest numberSelect, so a new pick
						// always goes to the end of the order. Example: highest is 3, so this
						// monster becomes 4.
						int num = 0;
						foreach (MonsterData item in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
						{
							if (item.numberSelect > num)
							{
								num = item.numberSelect;
							}
						}
						// The cap is checked against MonsterSellMax, but the dimming below uses
						// MonsterSellMaxParty. Once the party count is reached, the unselected
						// icons are dimmed so they cannot be touched.
						if (num < MonsterManager.MonsterSellMax)
						{
							monster.numberSelect = num + 1;
							MonsterManager.numNumberSelect = num + 1;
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
						// Deselecting recounts numNumberSelect from scratch and shifts every later
						// number down by one, so the order stays gapless. Example: with selections
						// 1,2,3,4, removing 2 leaves 1,2,3 and a count of 3.
						MonsterManager.numNumberSelect = 0;
						int numberSelect = monster.numberSelect;
						monster.numberSelect = -1;
						foreach (MonsterData item2 in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
						{
							if (item2.numberSelect >= 0)
							{
								MonsterManager.numNumberSelect++;
							}
							if (item2.numberSelect > numberSelect)
							{
								item2.numberSelect--;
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
						List<MonsterParty> list2 = null;
						switch (GUIScreenPartyBase.PartyType)
						{
						case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
							list2 = MonsterManager.GetMonsterParty();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
							list2 = MonsterManager.GetMonsterPartyAtack();
							break;
						case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
							list2 = MonsterManager.GetMonsterPartyDefence();
							break;
						}
						list2[partyNum].monsterData[partyLocation] = monster;
						GUIMain.BackScreen(true);
						GUIScreenPartyBase.partyChanged = true;
					};
					GUIMain.ShowCommonDialog(null, "PartyChangeDialog", true);
				}
				else
				{
					List<MonsterParty> list2 = null;
					switch (GUIScreenPartyBase.PartyType)
					{
					case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
						list2 = MonsterManager.GetMonsterParty();
						break;
					case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
						list2 = MonsterManager.GetMonsterPartyAtack();
						break;
					case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
						list2 = MonsterManager.GetMonsterPartyDefence();
						break;
					}
					list2[partyNum].monsterData[partyLocation] = monster;
					GUIMain.BackScreen(true);
					GUIScreenPartyBase.partyChanged = true;
				}
			}
		};
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		// Clears the party-changing flag whenever the screen goes away, however it was left.
		GUIScreenPartyBase.partyChanging = false;
	}

	public static void ReturnToShopItems()
	{
		GUIMain.ReqScreen("UIMenu", true);
	}

	private void ButtonBack()
	{
		GUIMain.BackScreen(true);
	}
}
