/*
 * Plain data record for one attack effect: a stage from NONE through ATTACK to FINISH, the unit
 * and enemy numbers, and the effect object, all reset by the constructor.
 */
using UnityEngine;

/// <summary>
/// //////////////////////////ゲームバトル２専用通常攻撃エフェクト
/// </summary>
public class gb2AttackEffect
{
	public gb2AttackEffect()
	{
		this.state = _ATTACK_EFFECT_STATE._ATTACK_EFFECT_STATE_NONE;
		unit    = 0;            // ユニット番号
		enemy   = 0;            // 敵番号
		attackEffect    = null; // アタックエフェクトオブジェクト
	}
	public enum _ATTACK_EFFECT_STATE {
		_ATTACK_EFFECT_STATE_NONE,      // ヌル状態
		_ATTACK_EFFECT_STATE_ATTACK,    // 通常攻撃演出
		_ATTACK_EFFECT_STATE_FINISH,    // 演出終わり
	};
	public _ATTACK_EFFECT_STATE state;
	
	public int        unit;            // ユニット番号
	public int        enemy;            // 敵番号
	public GameObject attackEffect;    // アタックエフェクトオブジェクト
}
