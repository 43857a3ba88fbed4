/// <summary>
/// Which side acted in a league battle turn, as stored in the int
/// ColosseumLeagueBattleDetailTurnAction.PlayerType (0 own side, 1 opponent).
/// </summary>
public static class ColosseumLeagueBattleSideType
{
	public const int OWN		= 0;	// 自分
	public const int OPPONENT	= 1;	// 相手
}
