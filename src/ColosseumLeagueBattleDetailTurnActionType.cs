/// <summary>
/// 行動のタイプ（クライアント内）. Kept as the int stored in
/// ColosseumLeagueBattleDetailTurnAction.Type, which BattleColosseumMain compares with 1 (attack),
/// 2 (defence), 3 and 4 (skills); the server's ACT_TYPE_NONE (0) maps to END.
/// </summary>
public struct ColosseumLeagueBattleDetailTurnActionType
{
	public static readonly ColosseumLeagueBattleDetailTurnActionType END			= new ColosseumLeagueBattleDetailTurnActionType(0);	// 行動なし・終了
	public static readonly ColosseumLeagueBattleDetailTurnActionType ATTACK			= new ColosseumLeagueBattleDetailTurnActionType(1);	// 通常攻撃
	public static readonly ColosseumLeagueBattleDetailTurnActionType DEFENCE		= new ColosseumLeagueBattleDetailTurnActionType(2);	// 防御
	public static readonly ColosseumLeagueBattleDetailTurnActionType ATTACK_SKILL	= new ColosseumLeagueBattleDetailTurnActionType(3);	// 攻撃スキル
	public static readonly ColosseumLeagueBattleDetailTurnActionType DEFENCE_SKILL	= new ColosseumLeagueBattleDetailTurnActionType(4);	// 防御スキル

	private readonly int value;

	private ColosseumLeagueBattleDetailTurnActionType(int _value)
	{
		value = _value;
	}

	public static implicit operator int(ColosseumLeagueBattleDetailTurnActionType _type)
	{
		return _type.value;
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
