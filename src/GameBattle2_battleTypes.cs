/*
 * Names floor-type numbers from BattleFloorList.FLOOR_TYPE that the battle treats as bosses, plus
 * one enemy type, one auto-skill effect and the order of the unit attribute effects. Every value
 * is cast from another enum, so renumbering that enum changes it here as well.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	// ボス扱いのフロアタイプ（checkBossFloor）。FloorType は BattleFloorList.FLOOR_TYPE の番号なので、
	// その中のボスフロアを名前ごとに指す。
	public const int _FLOOR_TYPE_BOSS				= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS;						// ボスフロア
	/// <summary>
	/// These names differ from the floor types they are cast from; the value, not the name, decides
	/// which floor matches.
	/// </summary>
	public const int _FLOOR_TYPE_BOSS_TRIBE			= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS;					// エリアボス
	public const int _FLOOR_TYPE_BOSS_COINBACK		= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_WORLD_BOSS;				// ワールドボス
	public const int _FLOOR_TYPE_BOSS_TOWER			= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_TEMPLE_BOSS_START;			// 神殿ボス
	public const int _FLOOR_TYPE_MULTICOM_BOSS		= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_AROUSAL_BOSS;		// 降臨覚醒者ボス
	public const int _FLOOR_TYPE_MULTIRAID_BOSS		= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS;		// 降臨(復讐)ボス
	public const int _FLOOR_TYPE_MULTIRAID_BOSS_S	= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS_LAST;	// 降臨ラストボス
	public const int _FLOOR_TYPE_RECOVERY			= (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AROUSAL_BOSS;				// 覚醒者ボス

	public enum _ENEMY_TYPE
	{
		/// <summary>
		/// Its only member, equal to the advent boss floor type's number.
		/// </summary>
		SCOREBOSS = (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS,	// 降臨超絶ボス
	}

	/// <summary>
	/// マルチプレイでもダメージをその場で敵に与えるオートスキル（enemyDamageHit と同じく効果番号41）。
	/// </summary>
	public enum _SAUTO_SKILL_EFFECT_TYPE
	{
		_AUTO_SKILL_EFFECT_TYPE_DRAG_WIND_MULTI = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER,
	}

	/// <summary>
	/// unitEffectArray の並び（ユニットの属性エフェクト）。
	/// </summary>
	public enum _UNIT_EFFECT_PARTICLE
	{
		/// <summary>
		/// Starts at 0 so each value can index unitEffectArray directly.
		/// </summary>
		_UNIT_EFFECT_AQUA = 0,		// 青
		_UNIT_EFFECT_FIRE,			// 赤
		_UNIT_EFFECT_WOOD,			// 緑
		_UNIT_EFFECT_THUNDER,		// 黄
		_UNIT_EFFECT_DARK,			// 紫
	}
}
