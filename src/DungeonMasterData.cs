/// <summary>
/// ダンジョンのリザルトログの並び。
/// GameBattle2 fills the result log counts (APIAccessParameter.m_naWorldDungeonLogCounts) by
/// _DUNGEON_ORDER and the scores (m_naWorldDungeonLogScores) by _DUNGEON_ASSESSMENT; the server
/// reads them by APIAccessParameter.PUZZLE_LOG_COUNT and PUZZLE_LOG_DETAIL, so each name takes the
/// index of the matching slot there.
/// </summary>
public class DungeonMasterData
{
	public enum _DUNGEON_ORDER
	{
		EGG_DELETE					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.PIECE,				// 一度で消せた最大数
		DIA_EGG_DELETE				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.BOMB,					// 爆弾玉を同時に消した合計
		MAX_CHAIN					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.CHAIN,				// 最大到達連鎖
		TURN						= (int)APIAccessParameter.PUZZLE_LOG_COUNT.TURN,					// 攻撃ターン数
		CONTINUE					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.CONTINUE,				// コンティニュー回数
		SKILL_ID					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.SKILL_ID,				// TOP5で使用したスキルのID
		SKILL_COUNT					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.SKILL_USE_NUM,		// その使用回数
		ENEMY_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.ENEMY_DAMAGE,			// 敵に与えたダメージ
		PLAYER_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.PLAYER_DAMAGE,		// 味方に受けたダメージ
		PLAYER_RECOVER				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.PLAYER_RECOVER,		// 味方に与えた回復
		ENEMY_DAMAGE_RECOVER		= (int)APIAccessParameter.PUZZLE_LOG_COUNT.ENEMY_DAMAGE_RECOVER,	// 敵に与えた回復阻害ダメージ
		ATTACK_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.ATTACK_TOTAL_DAMAGE,	// モンスターが受けたダメージ
		VICTIM_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_COUNT.PLAYER_TOTAL_DAMAGE,	// 攻撃を受けたダメージ
		DIA_EGG_DELETE_BIT			= (int)APIAccessParameter.PUZZLE_LOG_COUNT.BOMB_BOMB,			// 爆弾を爆弾へ投げた回数
		RAINBOW_EGG_DELETE_BIT		= (int)APIAccessParameter.PUZZLE_LOG_COUNT.RAINBOW_BOMB,			// 虹玉を爆弾へ投げた回数
		RAINBOW_EGG_DELETE_RAINBOW	= (int)APIAccessParameter.PUZZLE_LOG_COUNT.RAINBOW_RAINBOW,		// 虹玉を虹玉へ投げた回数
		TEN_SHOOT					= (int)APIAccessParameter.PUZZLE_LOG_COUNT.TURN_KILL,			// 1ターンで全滅させた
		ALIVE						= (int)APIAccessParameter.PUZZLE_LOG_COUNT.CLEAR_NUM,			// 0ターンでステージを終えた
		MAX							= (int)APIAccessParameter.PUZZLE_LOG_COUNT.MAX,
	}

	public enum _DUNGEON_ASSESSMENT
	{
		EGG_DELETE					= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.PIECE,					// 最大スコア
		DIA_EGG_DELETE				= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.BOMB,					// 爆弾スコア
		MAX_CHAIN					= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.CHAIN,					// 最高連鎖数スコア
		TURN						= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.TURN,					// ターン数スコア
		CONTINUE					= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.CONTINUE,				// コンティニュー数スコア
		ATTACK_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.ATTACK_TOTAL_DAMAGE,	// 攻撃ダメージスコア
		VICTIM_DAMAGE				= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.PLAYER_TOTAL_DAMAGE,	// 被ダメージスコア
		DIA_EGG_DELETE_BIT			= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.BOMB_BOMB,
		RAINBOW_EGG_DELETE_BIT		= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.RAINBOW_BOMB,
		RAINBOW_EGG_DELETE_RAINBOW	= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.RAINBOW_RAINBOW,
		TEN_SHOOT					= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.TURN_KILL,
		ALIVE						= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.CLEAR_NUM,
		MAX							= (int)APIAccessParameter.PUZZLE_LOG_DETAIL.MAX,
	}
}
