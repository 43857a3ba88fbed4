/*
 * Runs the room search-and-sort dialog: it keeps a filter condition (room policy, recruitment
 * policy, dungeon level bits and a cleared-quest flag) in m_condition, and sort settings
 * (direction, sort key, friend priority) in m_sort. Initialize and OnPressDefault push whole
 * values through the Set* methods, and button handlers toggle one item at a time. Each setter
 * updates the data and the matching GameObjects together, so what is shown stays in step with the
 * stored state. OnBtnOk closes the dialog and hands both data objects to the OK callback.
 */
using System;
using UnityEngine;

public class UIMultiPlayRoomSelectSortDialog : UIDialog
{
	[Serializable]
	private class Order
	{
		/// <summary>
		/// Only one of this pair is active at a time; SetOrderType switches between them.
		/// </summary>
		public GameObject ascendingOrder;

		public GameObject descendingOrder;
	}

	[Serializable]
	private class PriorityFriend
	{
		/// <summary>
		/// Only one of this pair is active at a time; SetPriorityFriend switches between them.
		/// </summary>
		public GameObject on;

		public GameObject off;
	}

	/// <summary>
	/// Member order matters: SetDiffculty(MatchingDungeonLevelBit) casts array indices to this
	/// enum, so difficults[i] must belong to the member with value i.
	/// </summary>
	private enum DIFFICULTY
	{
		JUNIOR,
		MIDDLE,
		SENIOR,
		SUPER_SENIOR,
		ULTIMET,
		SUPER_ULTIMET,
		EVENT,
		MAX
	}

	private enum RECRUITMENT
	{
		AUTO,
		PERMIT,
		MAX
	}

	private enum STANCE
	{
		ANYONE,
		HARD,
		MAX
	}

	private enum SWITCH_QUEST
	{
		ON,
		OFF,
		MAX
	}

	[SerializeField]
	private Order m_order;

	/// <summary>
	/// Indexed by the integer value of SORT_ORDER. The selected entry is the one left inactive.
	/// </summary>
	[SerializeField]
	private GameObject[] m_sortOrders;

	[SerializeField]
	private PriorityFriend m_priorityFriend;

	private UIMultiPlayRoomSortData m_sort;

	private Action<UIMultiPlayRoomConditionData, UIMultiPlayRoomSortData> m_OkCallback;

	private Action m_CancelCallback;

	private UIMultiPlayRoomConditionData m_condition;

	[SerializeField]
	private GameObject switchOffQuest;

	[SerializeField]
	private GameObject switchOnQuest;

	/// <summary>
	/// Indexed by STANCE value. An active object marks that stance as excluded, not selected.
	/// </summary>
	[SerializeField]
	private GameObject[] stances = new GameObject[2];

	/// <summary>
	/// Indexed by RECRUITMENT value. An active object marks that policy as excluded.
	/// </summary>
	[SerializeField]
	private GameObject[] recruitments = new GameObject[2];

	/// <summary>
	/// Seven entries, one for each DIFFICULTY below MAX, indexed by enum value. An active object
	/// marks that level as excluded.
	/// </summary>
	[SerializeField]
	private GameObject[] difficults = new GameObject[7];

	private void SetOrderType(bool isAscendingOrder)
	{
		// The flag is stored first. Both objects are then hidden and exactly one is re-enabled, so
		// a stale indicator cannot stay visible.
		m_sort.m_isAscendingOrder = isAscendingOrder;
		m_order.ascendingOrder.SetActive(false);
		m_order.descendingOrder.SetActive(false);
		GameObject shownObject = m_order.ascendingOrder;
		if (isAscendingOrder)
		{
			shownObject = m_order.descendingOrder;
		}
		shownObject.SetActive(true);
	}

	private void SetSortOrder(UIMultiPlayRoomSelectViewRoom.SORT_ORDER sortOrder)
	{
		m_sort.m_sortOrder = sortOrder;
		// The meaning is inverted: every option object is turned on, and the chosen one is then
		// turned off to mark the selection.
		foreach (GameObject sortOrderObject in m_sortOrders)
		{
			sortOrderObject.SetActive(true);
		}
		int index = (int)sortOrder;
		if (index < 0 || m_sortOrders.Length <= index)
		{
			Debug.LogError("illigal index = " + index);
		}
		m_sortOrders[index].SetActive(false);
	}

	private void SetPriorityFriend(bool isPriorityFriend)
	{
		m_sort.m_isPriorityFriend = isPriorityFriend;
		m_priorityFriend.on.SetActive(false);
		m_priorityFriend.off.SetActive(false);
		GameObject shownObject = m_priorityFriend.off;
		if (isPriorityFriend)
		{
			shownObject = m_priorityFriend.on;
		}
		shownObject.SetActive(true);
	}

	private void OnPressAscendingOrder()
	{
		SetOrderType(true);
	}

	private void OnPressDescendingOrder()
	{
		SetOrderType(false);
	}

	private void OnPressOrderNew()
	{
		SetSortOrder(UIMultiPlayRoomSelectViewRoom.SORT_ORDER.NEW);
	}

	private void OnPressOrderNum()
	{
		SetSortOrder(UIMultiPlayRoomSelectViewRoom.SORT_ORDER.NUM);
	}

	private void OnPressOrderDifficulty()
	{
		SetSortOrder(UIMultiPlayRoomSelectViewRoom.SORT_ORDER.DIFFICULTY);
	}

	private void OnPressPriorityFriendOn()
	{
		SetPriorityFriend(true);
	}

	private void OnPressPriorityFriendOff()
	{
		SetPriorityFriend(false);
	}

	/// <summary>
	/// Maps a stance to its policy bit. Any value outside the known members maps to NONE, so it
	/// adds no bit and clears no bit.
	/// </summary>
	private MatchingRoomPolicyBit GetBit(STANCE stance)
	{
		switch (stance)
		{
		case STANCE.ANYONE:
			return MatchingRoomPolicyBit.ANYONE;
		case STANCE.HARD:
			return MatchingRoomPolicyBit.HARD;
		default:
			return MatchingRoomPolicyBit.NONE;
		}
	}

	private GameObject GetObject(STANCE stance)
	{
		return stances[(int)stance];
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}

	/// <summary>
	/// The dialog is closed before the callback runs. The callback gets the live m_condition and
	/// m_sort objects as they stand after all toggles.
	/// </summary>
	private void OnBtnOk()
	{
		base.OnClick_BackButton();
		if (m_OkCallback != null)
		{
			m_OkCallback(m_condition, m_sort);
		}
	}

	private void OnBtnClose()
	{
		base.OnClick_BackButton();
	}

	private MatchingRecruitmentPolicyBit GetBit(RECRUITMENT recruitment)
	{
		switch (recruitment)
		{
		case RECRUITMENT.AUTO:
			return MatchingRecruitmentPolicyBit.AUTO;
		case RECRUITMENT.PERMIT:
			return MatchingRecruitmentPolicyBit.AGREEMENT;
		default:
			return MatchingRecruitmentPolicyBit.NONE;
		}
	}

	private GameObject GetObject(RECRUITMENT recruitment)
	{
		return recruitments[(int)recruitment];
	}

	private MatchingDungeonLevelBit GetBit(DIFFICULTY difficulty)
	{
		switch (difficulty)
		{
		case DIFFICULTY.JUNIOR:
			return MatchingDungeonLevelBit.JUNIOR;
		case DIFFICULTY.MIDDLE:
			return MatchingDungeonLevelBit.MIDDLE;
		case DIFFICULTY.SENIOR:
			return MatchingDungeonLevelBit.SENIOR;
		case DIFFICULTY.SUPER_SENIOR:
			return MatchingDungeonLevelBit.SUPER_SENIOR;
		case DIFFICULTY.ULTIMET:
			return MatchingDungeonLevelBit.ULTIMET;
		case DIFFICULTY.SUPER_ULTIMET:
			return MatchingDungeonLevelBit.SUPER_ULTIMET;
		case DIFFICULTY.EVENT:
			return MatchingDungeonLevelBit.EVENT;
		default:
			return MatchingDungeonLevelBit.NONE;
		}
	}

	private GameObject GetObject(DIFFICULTY difficulty)
	{
		return difficults[(int)difficulty];
	}

	private GameObject GetObject(SWITCH_QUEST quest)
	{
		switch (quest)
		{
		case SWITCH_QUEST.ON:
			return switchOnQuest;
		case SWITCH_QUEST.OFF:
			return switchOffQuest;
		default:
			return null;
		}
	}

	private void SetQuestClearShow(SWITCH_QUEST _quest)
	{
		// Loops over both SWITCH_QUEST members, 0 and 1, and activates only the object that
		// matches _quest. The cleared-quest flag ends up true only for ON.
		for (int i = 0; i < 2; i++)
		{
			SWITCH_QUEST sWITCH_QUEST = (SWITCH_QUEST)i;
			bool active = false;
			if (sWITCH_QUEST == _quest)
			{
				active = true;
			}
			GetObject(sWITCH_QUEST).SetActive(active);
		}
		m_condition.m_isShowClearedQuest = (((_quest == SWITCH_QUEST.ON) ? true : false) ? true : false);
	}

	/// <summary>
	/// Resets every filter to its ALL mask, turns cleared quests on, and restores the sort
	/// defaults: non-ascending order, the NEW key and friend priority off.
	/// </summary>
	private void OnPressDefault()
	{
		SetStance(MatchingRoomPolicyBit.ALL);
		SetRecruitment(MatchingRecruitmentPolicyBit.ALL);
		SetDiffculty(MatchingDungeonLevelBit.ALL);
		SetQuestClearShow(SWITCH_QUEST.ON);
		SetOrderType(false);
		SetSortOrder(UIMultiPlayRoomSelectViewRoom.SORT_ORDER.NEW);
		SetPriorityFriend(false);
	}

	/// <summary>
	/// Stores the callbacks, then rebuilds each filter and sort setting from the values passed in,
	/// so the visuals match the caller's current settings.
	/// </summary>
	public void Initialize(Action<UIMultiPlayRoomConditionData, UIMultiPlayRoomSortData> OkCallback, Action CancelCallback, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy, MatchingDungeonLevelBit dungeonLevel, bool isShowClearedQuest, bool isAscendingOrder, UIMultiPlayRoomSelectViewRoom.SORT_ORDER sortOrder, bool isPriorityFriend)
	{
		m_OkCallback = OkCallback;
		m_CancelCallback = CancelCallback;
		SetStance(roomPolicy);
		SetRecruitment(recruitmentPolicy);
		SetDiffculty(dungeonLevel);
		SetQuestClearShow((!isShowClearedQuest) ? SWITCH_QUEST.OFF : SWITCH_QUEST.ON);
		SetOrderType(isAscendingOrder);
		SetSortOrder(sortOrder);
		SetPriorityFriend(isPriorityFriend);
	}

	private void SetStance(MatchingRoomPolicyBit roomPolicy)
	{
		// Each bit is rebuilt from the mask. For example, if roomPolicy holds only the ANYONE bit,
		// ANYONE is set and its object is hidden, while HARD is cleared and its object is shown.
		for (int i = 0; i < stances.Length; i++)
		{
			STANCE sTANCE = (STANCE)i;
			SetStance(sTANCE, (((int)roomPolicy & (int)GetBit(sTANCE)) > 0) ? true : false);
		}
	}

	/// <summary>
	/// Sets or clears this stance's bit in m_roomPolicy, then shows the object when the stance is
	/// disabled and hides it when enabled.
	/// </summary>
	private void SetStance(STANCE stance, bool isEnable)
	{
		MatchingRoomPolicyBit bit = GetBit(stance);
		if (isEnable)
		{
			m_condition.m_roomPolicy |= bit;
		}
		else
		{
			m_condition.m_roomPolicy = (MatchingRoomPolicyBit)((int)m_condition.m_roomPolicy & ~(int)bit);
		}
		GameObject @object = GetObject(stance);
		@object.SetActive((!isEnable) ? true : false);
	}

	private void SetRecruitment(MatchingRecruitmentPolicyBit recruitmentPolicy)
	{
		for (int i = 0; i < recruitments.Length; i++)
		{
			RECRUITMENT rECRUITMENT = (RECRUITMENT)i;
			SetRecruitment(rECRUITMENT, (((int)recruitmentPolicy & (int)GetBit(rECRUITMENT)) > 0) ? true : false);
		}
	}

	/// <summary>
	/// Same pattern as SetStance: sets or clears the bit, and the object is active only when the
	/// item is disabled.
	/// </summary>
	private void SetRecruitment(RECRUITMENT recruitment, bool isEnable)
	{
		MatchingRecruitmentPolicyBit bit = GetBit(recruitment);
		if (isEnable)
		{
			m_condition.m_recruitmentPolicy |= bit;
		}
		else
		{
			m_condition.m_recruitmentPolicy = (MatchingRecruitmentPolicyBit)((int)m_condition.m_recruitmentPolicy & ~(int)bit);
		}
		GameObject @object = GetObject(recruitment);
		@object.SetActive((!isEnable) ? true : false);
	}

	private void SetDiffculty(MatchingDungeonLevelBit dungeonLevel)
	{
		for (int i = 0; i < difficults.Length; i++)
		{
			DIFFICULTY dIFFICULTY = (DIFFICULTY)i;
			SetDiffculty(dIFFICULTY, (((int)dungeonLevel & (int)GetBit(dIFFICULTY)) > 0) ? true : false);
		}
	}

	/// <summary>
	/// Same pattern for dungeon level bits. Clearing uses AND with the complement, so the other
	/// level bits are left untouched.
	/// </summary>
	private void SetDiffculty(DIFFICULTY difficulty, bool isEnable)
	{
		MatchingDungeonLevelBit bit = GetBit(difficulty);
		if (isEnable)
		{
			m_condition.m_dungeonLevel |= bit;
		}
		else
		{
			m_condition.m_dungeonLevel = (MatchingDungeonLevelBit)((int)m_condition.m_dungeonLevel & ~(int)bit);
		}
		GameObject @object = GetObject(difficulty);
		@object.SetActive((!isEnable) ? true : false);
	}

	/// <summary>
	/// Computes the new enabled state for a toggle press on item index, where an active object
	/// means the item is disabled. If every other item is already disabled, it returns true, so the
	/// last enabled item cannot be switched off. Otherwise it flips the item: an active object
	/// (disabled) gives true, an inactive one (enabled) gives false. Example: with stances ANYONE
	/// enabled and HARD disabled, pressing ANYONE finds HARD's object active, so ANYONE stays
	/// enabled.
	/// </summary>
	private bool GetActiveReverse(GameObject[] goes, int index)
	{
		bool othersActive = true;
		for (int i = 0; i < goes.Length; i++)
		{
			if (i != index && !goes[i].activeSelf)
			{
				othersActive = false;
				break;
			}
		}
		return (!othersActive) ? goes[index].activeSelf : true;
	}

	private void OnPressStanceAnyone()
	{
		SetStance(STANCE.ANYONE, GetActiveReverse(stances, 0));
	}

	private void OnPressStanceHard()
	{
		SetStance(STANCE.HARD, GetActiveReverse(stances, 1));
	}

	private void OnPressRecruitmentAuto()
	{
		SetRecruitment(RECRUITMENT.AUTO, GetActiveReverse(recruitments, 0));
	}

	private void OnPressRecruitmentPermit()
	{
		SetRecruitment(RECRUITMENT.PERMIT, GetActiveReverse(recruitments, 1));
	}

	private void OnPressDifficultyJunior()
	{
		SetDiffculty(DIFFICULTY.JUNIOR, GetActiveReverse(difficults, 0));
	}

	private void OnPressDifficultyMiddle()
	{
		SetDiffculty(DIFFICULTY.MIDDLE, GetActiveReverse(difficults, 1));
	}

	private void OnPressDifficultySenior()
	{
		SetDiffculty(DIFFICULTY.SENIOR, GetActiveReverse(difficults, 2));
	}

	/// <summary>
	/// Despite the handler name, this toggles SUPER_SENIOR at index 3.
	/// </summary>
	private void OnPressDifficultySuperJunior()
	{
		SetDiffculty(DIFFICULTY.SUPER_SENIOR, GetActiveReverse(difficults, 3));
	}

	private void OnPressDifficultyUltimet()
	{
		SetDiffculty(DIFFICULTY.ULTIMET, GetActiveReverse(difficults, 4));
	}

	private void OnPressDifficultySuperUltimet()
	{
		SetDiffculty(DIFFICULTY.SUPER_ULTIMET, GetActiveReverse(difficults, 5));
	}

	private void OnPressDifficultyEvent()
	{
		SetDiffculty(DIFFICULTY.EVENT, GetActiveReverse(difficults, 6));
	}

	private void OnPressQuestOff()
	{
		SetQuestClearShow(SWITCH_QUEST.OFF);
	}

	private void OnPressQuestOn()
	{
		SetQuestClearShow(SWITCH_QUEST.ON);
	}
}
