/// <summary>
/// このターンに攻撃する敵（GameBattle2.turnAttackList の1件）
/// </summary>
public class gb2EnemyAttackData
{
	public gb2Enemy enemyAttackData;	// 攻撃する敵
	public int turn;					// 攻撃までのターン
}
