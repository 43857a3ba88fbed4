/*
 * Picks the enemy index to attack. The locked-on enemy is used if it is in range, not dead and has
 * HP left. Otherwise the first such enemy in the list is used, and -1 means no enemy can be
 * attacked.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// 攻撃する敵。ロックオン中（getTargetEnemy）の敵が生きていればその敵、倒れていれば生きている最初の敵、
	/// 誰も生きていなければ-1
	/// </summary>
	private int getAttackEnemyTarget()
	{
		int target = getTargetEnemy();
		if (target >= 0 && target < enemyList.Count && !enemyList[target].death && enemyList[target].hp > 0)
		{
			return target;
		}
		for (int i = 0; i < enemyList.Count; i++)
		{
			if (!enemyList[i].death && enemyList[i].hp > 0)
			{
				return i;
			}
		}
		return -1;
	}
}
