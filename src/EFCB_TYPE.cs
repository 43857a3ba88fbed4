/// <summary>
/// Kinds of EFCB_TYPE; EFCB_TYPE_MAX is 9, the count of the entries before it.
/// </summary>
public enum EFCB_TYPE
{
	EFCB_LINEAR,
	EFCB_FALL_01,
	EFCB_FALL_10,
	EFCB_SIN_01,
	EFCB_SIN_10,
	EFCB_SPRING_01,
	EFCB_SPRING_10,
	EFCB_BOMB_01,
	EFCB_MOVE_OFF,
	EFCB_TYPE_MAX
}
