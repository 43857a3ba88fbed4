/// <summary>
/// パズルバトルで使う番号の別名。
/// GB2_AUTO_SKILL_EFFECT_TYPE names the auto skill whose start effect GameBattle2 plays
/// (autoSkillStartEffectType holds the auto skill's effect id, as for 16, 27, 31, 36 and 41), and
/// GB2_ACTION_PUZZLE_TARGET names the unit targets of an enemy skill (DungeonFloorMonsterAISkill.Target);
/// both take their values from masterDataManager's enums.
/// </summary>
public class gb2PuzzleChainMaster
{
	public enum GB2_AUTO_SKILL_EFFECT_TYPE
	{
		RED_AND_BLUE_BOSS_BATTLE_CHANCE	= (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_DAMAGE_DEFENSE,		// 指定属性ダメージ軽減
		STONE_BARRIER					= (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_BLOCK_DEFENSE,		// ブロック化を防ぐ
		INSTANT_DEATH_GUARD				= (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD,	// 一撃死防止
		KONJOU							= (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_KONJOU,				// 根性
	}

	public enum GB2_ACTION_PUZZLE_TARGET
	{
		SKILL_ONE_LINE	= (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT_ALL,			// 条件に合う味方全員
		SKILL_RANDOM	= (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_UNIT,				// 味方からランダムに対象数
		TARGET			= (int)masterDataManager.ENEMY_AI_TARGET.ENEMY_AI_TARGET_LEADER_EXCEPTING,	// リーダー以外
	}
}
