/// <summary>
/// Stage selection states from WORLD at -1 to UNDEFINED at 10.
/// </summary>
public enum StageSelectState
{
	WORLD = -1,
	AREA_MAP,
	STAGE_MAP,
	DUNGEON_LIST,
	PARTY,
	ITEM1,
	ITEM2,
	FRIEND,
	READY,
	RANKING_MODE,
	RANKING_MONSTER,
	UNDEFINED
}
