/// <summary>
/// スキルコード. GameBattle2 compares an action skill's SkillType and an auto skill's Effect with
/// these, so each takes the value of the master data code it stands for: the APPLY_ATTACK_* ones
/// masterDataManager.SKILL_TYPE, the others masterDataManager.AUTO_SKILL_EFFECT (matched by the
/// names BattleColosseumMain shows for the same effects). 根性 (51) has no code here; GameBattle2
/// writes it directly.
/// </summary>
public enum SKILL_CD
{
	APPLY_ATTACK_NORMAL				= masterDataManager.SKILL_TYPE.SKILL_TYPE_ATK,			// 攻撃力で攻撃
	APPLY_ATTACK_MAGIC				= masterDataManager.SKILL_TYPE.SKILL_TYPE_MAG,			// 魔法力で攻撃
	APPLY_ATTACK_BEHAVIOR			= masterDataManager.SKILL_TYPE.SKILL_TYPE_FIXED_VALUE,	// 固定値で攻撃
	APPLY_ATTACK_NORMAL_ALL			= masterDataManager.SKILL_TYPE.SKILL_TYPE_ATK_ALL,		// 全体の攻撃力で攻撃
	APPLY_ATTACK_MAGIC_ALL			= masterDataManager.SKILL_TYPE.SKILL_TYPE_MAG_ALL,		// 全体の魔法力で攻撃

	AUTO_DAMAGE_BARRIER				= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_DAMAGE_DEFENSE,		// オートバリア
	RESIST_OJAMA_DROP_ATTRIBUTE_ALL	= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ALL_STATUS_BLOCK,	// おじゃまガード
	AUTO_COUNTER_ATTACK				= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_COUNTER,			// カウンター攻撃
	AUTO_HP_RECOVEY_ALL_MAGIC		= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_RECOVER_EGG,		// HP自動回復
	PUZZLE_REFRESH					= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ATTRIBUTE_NUM_REFRESH,	// パズルリフレッシュ
	AUTO_ATTRIBUTE_KILL_DEATH_BOUND	= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_BOSS_KILLER,		// ロイヤルキラー
	GIGANT_BARRIER					= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD,	// ギガントバリア
	AUTO_DEATH_RECOVEY				= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_REVIVAL,			// リザレクション
	SPEED_STAR						= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_KILL_TURN_SHORTEN,	// スピードスター
	HIT_EFFECT_ATTACK				= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ADD_ATTACK,			// 追撃
	INCLUDE_HIT_EFFECT_ATTACK		= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_CONTINUITY_ATTACK,	// 連続攻撃
	SKILL_COUNTER					= masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER,		// スキルカウンター
}
