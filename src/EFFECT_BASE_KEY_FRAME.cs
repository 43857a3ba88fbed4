/*
 * Holds one keyframe as plain values; EffectBase uses tm to place each key on the timeline and
 * interpolates the other five fields between keys.
 */
using UnityEngine;

/// <summary>
/// EffectBase のキーフレーム。tm 秒の時点の横位置と色。
/// </summary>
public struct EFFECT_BASE_KEY_FRAME
{
	public float tm;
	public float pos_x;
	public float col_r;
	public float col_g;
	public float col_b;
	public float col_a;

	public EFFECT_BASE_KEY_FRAME (float _tm, float _pos_x, float _col_r, float _col_g, float _col_b, float _col_a)
	{
		tm = _tm;
		pos_x = _pos_x;
		col_r = _col_r;
		col_g = _col_g;
		col_b = _col_b;
		col_a = _col_a;
	}
}
