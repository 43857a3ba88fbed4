using UnityEngine;

/// <summary>
/// よく使うキーフレーム表。
/// </summary>
public static class EffectKeyFrame
{
	/// <summary>
	/// 一覧の行が右から入ってくる: delay 秒 fromX で透明のまま待ち、SLIDE_TIME 秒で toX へ動きながら現れる。
	/// </summary>
	public static EFFECT_BASE_KEY_FRAME[] GetTagSlideKeys (float fromX, float toX, float delay)
	{
		return new EFFECT_BASE_KEY_FRAME[] {
			new EFFECT_BASE_KEY_FRAME (0f, fromX, 1f, 1f, 1f, 0f),
			new EFFECT_BASE_KEY_FRAME (delay, fromX, 1f, 1f, 1f, 0f),
			new EFFECT_BASE_KEY_FRAME (delay + SLIDE_TIME, toX, 1f, 1f, 1f, 1f),
		};
	}

	private const float SLIDE_TIME = 0.3f;
}
