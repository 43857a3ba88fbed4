/// <summary>
/// ゲリラダンジョンの出現有無 (GuerrillaDungeonInfo.HasArrive, the server's hasArrive flag).
/// </summary>
public static class HAS_ARRIVE
{
	public const int NO = 0;		// 出現していない
}
