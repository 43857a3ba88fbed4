/*
 * Bit masks and states for matching: dungeon level, room and recruitment policy, room status,
 * permit replies and request kinds.
 */
using System;

[Flags]
public enum MatchingDungeonLevelBit
{
	NONE = 0,
	JUNIOR = 1,
	MIDDLE = 2,
	SENIOR = 4,
	SUPER_SENIOR = 8,
	ULTIMET = 16,
	SUPER_ULTIMET = 32,
	EVENT = 64,
	/// <summary>
	/// 127 is the OR of all seven bits from JUNIOR to EVENT.
	/// </summary>
	ALL = 127
}
[Flags]
public enum MatchingRoomPolicyBit
{
	NONE = 0,
	ANYONE = 1,
	HARD = 2,
	ALL = 3
}
[Flags]
public enum MatchingRecruitmentPolicyBit
{
	NONE = 0,
	AUTO = 1,
	AGREEMENT = 2,
	HIDDEN = 4,
	ALL = 7,
	/// <summary>
	/// ALL_SHOW is AUTO | AGREEMENT, leaving out HIDDEN; ALL adds HIDDEN to make 7.
	/// </summary>
	ALL_SHOW = 3
}
public enum MatchingRoomStatus
{
	AVAILABLE = 1,
	FULL,
	WAITING,
	READY,
	STARTED,
	ENDED,
	PENDING = 8,
	BREAKUP
}
public enum MatchingPermitStatus
{
	REJECT,
	PERMIT,
	WAIT,
	FULL
}
public enum MatchingRequestType
{
	PERMIT,
	CANCEL
}
