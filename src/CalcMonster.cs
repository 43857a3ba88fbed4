/*
 * Stateless formulas for monster stats, experience, skill level limits and coin costs. Monster
 * rows come from masterDataManager, and experience comes from a table held in a static array. The
 * id overloads only look up the row and pass it to the row overloads, so a missing row gives 0, or
 * level 1 for the limits, instead of throwing. SetMonsterExperienceMaster must run before any
 * experience lookup, because until then the table is empty and every CalcExp returns 0.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// モンスターのパラメータ計算 (MonsterLab).
/// Stats run linearly from the master's level-1 value (Hp) to its theoretical value at MaxLevel
/// (HpMax), and on over the limit-bonus levels by the added value (HpMaxOver). Experience comes
/// from the monster experience table named by the master's ExpTableID.
/// </summary>
public static class CalcMonster
{
	public const int FEED_GOLD_PER_LEVEL = 100;		// 錬成素材1体のレベルあたりの消費コイン
	public const int SAME_ATTRIBUTE_BONUS_NUM = 3;	// 同属性素材の経験値 ×3/2
	public const int SAME_ATTRIBUTE_BONUS_DEN = 2;

	/// <summary>
	/// Every CalcExp call reads this table, and SetMonsterExperienceMaster replaces it whole; a
	/// null argument becomes an empty table, so the loops never see null.
	/// </summary>
	private static MonsterExperienceMasterData[] monsterExperienceMaster = new MonsterExperienceMasterData[0];

	public static void SetMonsterExperienceMaster(MonsterExperienceMasterData[] master)
	{
		monsterExperienceMaster = master ?? new MonsterExperienceMasterData[0];
	}

	private static monsterMasterData Master(int monsterId)
	{
		return masterDataManager.Instance.getMonsterMasterData(monsterId);
	}

	//------------------------------------------------------------
	// ステータス
	//------------------------------------------------------------

	private static int CalcStatus(monsterMasterData m, int level, int min, int max, int maxOver)
	{
		if (m == null) return 0;
		// Up to MaxLevel the value rises linearly: with min 100, max 1000 and MaxLevel 10, level 4
		// gives 100 + 900*3/9 = 400. The long cast keeps the product from overflowing int before
		// the division truncates.
		if (level <= m.MaxLevel) {
			// Level 1 or lower gives min, and so does a MaxLevel of 1 or less, which avoids
			// dividing by zero.
			if (level <= 1 || m.MaxLevel <= 1) return min;
			return min + (int)((long)(max - min) * (level - 1) / (m.MaxLevel - 1));
		}
		// Past MaxLevel, a master without limit-bonus levels stays at max.
		if (m.MaxLimitPlus <= 0) return max;
		// Extra levels are capped at MaxLimitPlus: with max 1000, maxOver 250 and MaxLimitPlus 5,
		// level MaxLevel+2 gives 1000 + 250*2/5 = 1100, and every level from MaxLevel+5 up gives
		// 1250.
		int over = Math.Min(level - m.MaxLevel, m.MaxLimitPlus);
		return max + (int)((long)maxOver * over / m.MaxLimitPlus);
	}

	public static int CalcHp(monsterMasterData m, int level)		{ return m == null ? 0 : CalcStatus(m, level, m.Hp, m.HpMax, m.HpMaxOver); }
	public static int CalcAttack(monsterMasterData m, int level)	{ return m == null ? 0 : CalcStatus(m, level, m.Attack, m.AttackMax, m.AttackMaxOver); }
	public static int CalcMagic(monsterMasterData m, int level)		{ return m == null ? 0 : CalcStatus(m, level, m.Magic, m.MagicMax, m.MagicMaxOver); }
	public static int CalcHp(int monsterId, int level)				{ return CalcHp(Master(monsterId), level); }
	public static int CalcAttack(int monsterId, int level)			{ return CalcAttack(Master(monsterId), level); }
	public static int CalcMagic(int monsterId, int level)			{ return CalcMagic(Master(monsterId), level); }

	//------------------------------------------------------------
	// レベル・経験値
	//------------------------------------------------------------

	public static int LimitLevel(monsterMasterData m, int level)
	{
		// A null master or a MaxLevel below 1 still allows level 1, so the result is at least 1.
		int max = (m == null) ? 1 : Math.Max(1, m.MaxLevel);
		return Math.Max(1, Math.Min(level, max));
	}

	public static bool IsLevelMax(int monsterId, int level)
	{
		monsterMasterData m = Master(monsterId);
		// A missing master counts as maxed, and CalcGoldForFusion inherits this when it picks a
		// price.
		return m == null || level >= m.MaxLevel;
	}

	/// <summary>
	/// そのレベルに到達するための累計経験値. Levels past the table give its last value.
	/// </summary>
	public static int CalcExp(monsterMasterData m, int level)
	{
		if (m == null) return 0;
		int exp = 0;
		int found = 0;
		foreach (MonsterExperienceMasterData data in monsterExperienceMaster) {
			// Only rows of this master's ExpTableID count, and they may be in any order.
			if (data == null || data.ExperienceType != m.ExpTableID) continue;
			// An exact level row returns at once, so when rows are duplicated the first one wins.
			if (data.Level == level) return data.TotalExp;
			// Otherwise the highest listed level below the request is kept: with rows for levels 1
			// to 50, level 60 returns level 50's total. If no row lies below the request, the
			// result is 0.
			if (data.Level < level && data.Level > found) {
				found = data.Level;
				exp = data.TotalExp;
			}
		}
		return exp;
	}

	public static int CalcExp(int monsterId, int level)
	{
		return CalcExp(Master(monsterId), level);
	}

	public static int LimitExp(monsterMasterData m, int exp)
	{
		// The cap is the cumulative experience at MaxLevel. For a null master CalcExp gives 0, so
		// every value clamps to 0.
		int max = CalcExp(m, (m == null) ? 1 : m.MaxLevel);
		return Math.Max(0, Math.Min(exp, max));
	}

	/// <summary>
	/// スキルレベルは 1 からそのスキル系統の最高ランクまで (checkActionSkillMasterData の rank 数え方).
	/// </summary>
	public static int LimitActionSkillLevel(int actionSkillId, int skillLevel)
	{
		// Non-positive ids and unknown skills allow only level 1.
		if (actionSkillId <= 0) return 1;
		actionSkillMasterData skill = masterDataManager.Instance.getActionSkillMasterData(actionSkillId);
		if (skill == null) return 1;
		int rank, maxRank;
		masterDataManager.Instance.checkActionSkillMasterData(actionSkillId, skillLevel, out rank, out maxRank);
		// Only maxRank is used from the check: with skill.Rank 2 and maxRank 5, levels run from 1
		// to 4.
		int maxLevel = Math.Max(1, maxRank - skill.Rank + 1);
		return Math.Max(1, Math.Min(skillLevel, maxLevel));
	}

	/// <summary>
	/// 素材にしたときの経験値: 合成経験値 + 上昇値×(レベル-1), 同属性なら ×3/2.
	/// </summary>
	public static int CalcExpForFeed(monsterMasterData material, int level, int baseAttribute)
	{
		if (material == null) return 0;
		// Levels below 1 count as 1. With ExpValue 100, ExpCoefficient 10 and level 5 the base is
		// 140, and a matching attribute raises it to 140*3/2 = 210; multiplying first means the
		// value is truncated only once.
		int exp = material.ExpValue + material.ExpCoefficient * (Math.Max(1, level) - 1);
		if (material.Attribute == baseAttribute) {
			exp = exp * SAME_ATTRIBUTE_BONUS_NUM / SAME_ATTRIBUTE_BONUS_DEN;
		}
		return exp;
	}

	//------------------------------------------------------------
	// コイン
	//------------------------------------------------------------

	public static int CalcGoldForFeed(monsterMasterData material, int level)
	{
		// Levels below 1 are charged as level 1, so a level 7 material costs 700 coins.
		return (material == null) ? 0 : FEED_GOLD_PER_LEVEL * Math.Max(1, level);
	}

	public static int CalcGoldForFeed(int monsterId, int level)
	{
		return CalcGoldForFeed(Master(monsterId), level);
	}

	/// <summary>
	/// 売却額: 売却金額 + 上昇値×(レベル-1).
	/// </summary>
	public static int CalcGoldForSell(monsterMasterData m, int level)
	{
		if (m == null) return 0;
		// With Price 500 and PriceRise 20, level 10 sells for 500 + 20*9 = 680.
		return m.Price + m.PriceRise * (Math.Max(1, level) - 1);
	}

	public static int CalcGoldForSell(int monsterId, int level)
	{
		return CalcGoldForSell(Master(monsterId), level);
	}

	/// <summary>
	/// 進化代金: 最大レベルなら EvolutionPrice_LvMax, それ以外は EvolutionPrice_Lv1.
	/// </summary>
	public static int CalcGoldForEvolution(int monsterId, int level)
	{
		monsterMasterData m = Master(monsterId);
		if (m == null) return 0;
		// Only MaxLevel or above gets the max-level price; any lower level pays the level-1 price.
		return (level >= m.MaxLevel) ? m.EvolutionPrice_LvMax : m.EvolutionPrice_Lv1;
	}

	/// <summary>
	/// 究極進化代金: 2体とも最大レベルなら NeedMoney_LvMax, それ以外は NeedMoney.
	/// </summary>
	public static int CalcGoldForFusion(int monsterId1, int level1, int monsterId2, int level2)
	{
		List<evolutionUltimateMasterData> list = masterDataManager.Instance.evolutionUltimateMasterDataList;
		if (list == null) return 0;
		foreach (evolutionUltimateMasterData data in list) {
			// Materials match in either order, and the first matching row sets the price.
			bool match = (data.Material1ID == monsterId1 && data.Material2ID == monsterId2)
					  || (data.Material1ID == monsterId2 && data.Material2ID == monsterId1);
			if (!match) continue;
			// Each material is checked against its own master. When no row matches, or there is no
			// list, the cost is 0.
			bool bothMax = IsLevelMax(monsterId1, level1) && IsLevelMax(monsterId2, level2);
			return bothMax ? data.NeedMoney_LvMax : data.NeedMoney;
		}
		return 0;
	}
}
