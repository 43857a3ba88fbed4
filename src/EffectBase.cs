/*
 * Plays a keyframe table over time. The order of calls is efSetKeyFrameTbl, efInit, efStart, and
 * then efUpdate once per frame, with the result read through getCurFrameValue or efTransform.
 * Evaluate expects keys in ascending tm order, and the last key's tm is the length of one cycle.
 */
using UnityEngine;

/// <summary>
/// キーフレーム表を時間で補間して再生する。efUpdate で進め、getCurFrameValue / efTransform で今の値を使う。
/// </summary>
public class EffectBase
{
	private EFFECT_BASE_KEY_FRAME[] keys = null;
	private EFFECT_BASE_KEY_FRAME cur;
	private int loopCt = 1;
	private int loop = 0;
	private float time = 0f;
	private bool running = false;
	/// <summary>
	/// Starts true, so an effect that was never initialised reports as ended and efUpdate does
	/// nothing.
	/// </summary>
	private bool end = true;

	public void efSetKeyFrameTbl (EFFECT_BASE_KEY_FRAME[] tbl)
	{
		keys = tbl;
	}

	/// <summary>
	/// 繰り返し回数。0 以下なら止めるまで繰り返す。
	/// </summary>
	public void efSetLoopCt (int ct)
	{
		loopCt = ct;
	}

	public void efInit ()
	{
		time = 0f;
		loop = 0;
		running = false;
		// A missing or empty table ends the effect at once, so efUpdate never indexes it.
		end = keys == null || keys.Length == 0;
		if (!end) {
			cur = keys [0];
		}
	}

	public void efStart ()
	{
		running = true;
	}

	public void efStop ()
	{
		running = false;
	}

	/// <summary>
	/// 表が無い時、または繰り返しを終えた時 true。
	/// </summary>
	public bool efIsEnd ()
	{
		return end;
	}

	public void efUpdate ()
	{
		if (!running || end) {
			return;
		}
		float last = keys [keys.Length - 1].tm;
		time += Time.deltaTime;
		// Reaching the last key counts as one loop. With a last tm of 2 and endless looping, a
		// time of 2.5 wraps to 0.5; on the final loop the time stops at 2 and the effect ends.
		if (time >= last) {
			loop++;
			if (loopCt > 0 && loop >= loopCt) {
				time = last;
				end = true;
				running = false;
			} else {
				time = last > 0f ? time % last : 0f;
			}
		}
		cur = Evaluate (time);
	}

	private EFFECT_BASE_KEY_FRAME Evaluate (float t)
	{
		if (t <= keys [0].tm) {
			return keys [0];
		}
		for (int i = 1; i < keys.Length; i++) {
			if (t <= keys [i].tm) {
				EFFECT_BASE_KEY_FRAME a = keys [i - 1];
				EFFECT_BASE_KEY_FRAME b = keys [i];
				// When two keys share a time, the value jumps straight to the later key instead of
				// dividing by zero.
				float r = b.tm > a.tm ? (t - a.tm) / (b.tm - a.tm) : 1f;
				return new EFFECT_BASE_KEY_FRAME (t,
					Mathf.Lerp (a.pos_x, b.pos_x, r),
					Mathf.Lerp (a.col_r, b.col_r, r),
					Mathf.Lerp (a.col_g, b.col_g, r),
					Mathf.Lerp (a.col_b, b.col_b, r),
					Mathf.Lerp (a.col_a, b.col_a, r));
			}
		}
		return keys [keys.Length - 1];
	}

	public EFFECT_BASE_KEY_FRAME getCurFrameValue ()
	{
		return cur;
	}

	/// <summary>
	/// 今の横位置を tr のローカル x に置く。
	/// </summary>
	public void efTransform (Transform tr)
	{
		Vector3 p = tr.localPosition;
		p.x = cur.pos_x;
		tr.localPosition = p;
	}

	/// <summary>
	/// 0〜1 の値 v を min〜max に写す。
	/// </summary>
	public float EFC_NORMALIZE_TM (float v, float min, float max)
	{
		return min + (max - min) * Mathf.Clamp01 (v);
	}
}
