/// <summary>
/// フレンドリストのソート指定 (FriendCommon.SetSort に渡す id).
/// </summary>
public static class SortType
{
	public const int ASC_LV = GlobalDefineLocal.sortData.MONSTER_LEVEL;		// レベル順
}
