/// <summary>
/// スキル関連の定数, valued by the master data codes they stand for: ID_ATR by
/// monsterMasterData.MONSTER_ATTRIBUTE (1 火 .. 6 無), ID_EFF by an action skill's Effect
/// (masterDataManager.ACTION_SKILL_EFFECT).
/// </summary>
public class skillConst
{
	public enum ID_ATR
	{
		FIRE		= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED,		// 火
		WATER		= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE,		// 水
		THUNDER		= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN,		// 風(雷)
		LIGHT		= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW,		// 光
		DARKNESS	= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE,		// 闇
		NEUTRAL		= monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY,		// 無
	}

	public enum ID_EFF
	{
		CHARGE_DOWN	= masterDataManager.ACTION_SKILL_EFFECT.ACTION_SKILL_EFFECT_PLAYER_UNIT_CHARGE,	// チャージ: 味方のスキルターンを縮める
	}
}
