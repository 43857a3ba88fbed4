/*
 * Room filter settings held as policy and level bit masks, plus sort settings: direction, sort key
 * and a friend-priority switch.
 */
using UnityEngine;

public struct UIMultiPlayRoomConditionData
{
	public MatchingRoomPolicyBit m_roomPolicy;

	public MatchingRecruitmentPolicyBit m_recruitmentPolicy;

	public MatchingDungeonLevelBit m_dungeonLevel;

	public bool m_isShowClearedQuest;
}
public struct UIMultiPlayRoomSortData
{
	public bool m_isAscendingOrder;

	public UIMultiPlayRoomSelectViewRoom.SORT_ORDER m_sortOrder;

	public bool m_isPriorityFriend;
}
