/*
 * Update drives the slide in one direction at a time. Begin records each object's resting x and
 * jumps it to its start x, and FadeOut slides back from the recorded rest positions to the start
 * x.
 */
using System;
using UnityEngine;

/// <summary>
/// メニューの部品を横から滑り込ませる演出。Begin で Delay 秒後に SlideObjects[i] を SlideFromX[i] から
/// 元の x へ動かし、終わると自分のオブジェクトに OnMenuAnimationComplete を送る。
/// FadeOut で逆に SlideFromX へ戻し、終わると onFadeOutComplete を呼ぶ。
/// </summary>
public class GUIEffectMenuAnimate : MonoBehaviour
{
	public GameObject[] SlideObjects = new GameObject[2];
	public float[] SlideFromX = new float[] { 1200f, 1200f };
	public float Delay = 0f;
	public float SlideTime = 0.3f;

	public Action onFadeOutComplete;

	private float[] restX;
	private float elapsed = 0f;
	private bool slideIn = false;
	private bool slideOut = false;

	public void Begin()
	{
		// Rest positions are read from where the objects are now, so calling Begin during a slide
		// records that partly slid x as the new rest.
		restX = new float[SlideObjects.Length];
		for (int i = 0; i < SlideObjects.Length; i++) {
			if (SlideObjects[i] != null) {
				restX[i] = SlideObjects[i].transform.localPosition.x;
				Util.SetLocalX(SlideObjects[i].transform, FromX(i));
			}
		}
		elapsed = 0f;
		slideOut = false;
		slideIn = true;
	}

	public void FadeOut()
	{
		if (restX == null) {
			// When Begin never ran, the current positions become the rest positions the slide out
			// starts from.
			restX = new float[SlideObjects.Length];
			for (int i = 0; i < SlideObjects.Length; i++) {
				if (SlideObjects[i] != null) {
					restX[i] = SlideObjects[i].transform.localPosition.x;
				}
			}
		}
		// Starting at Delay skips the wait, so the slide out begins on the next frame.
		elapsed = Delay;
		slideIn = false;
		slideOut = true;
	}

	private float FromX(int i)
	{
		// Objects beyond the end of SlideFromX reuse its last entry.
		return i < SlideFromX.Length ? SlideFromX[i] : SlideFromX[SlideFromX.Length - 1];
	}

	private void Update()
	{
		if (!slideIn && !slideOut) {
			return;
		}
		elapsed += Time.deltaTime;
		// With Delay 0.2 and SlideTime 0.3, elapsed 0.35 gives r 0.5. A zero SlideTime jumps
		// straight to the end position.
		float r = SlideTime > 0f ? Mathf.Clamp01((elapsed - Delay) / SlideTime) : 1f;
		if (elapsed < Delay) {
			return;
		}
		for (int i = 0; i < SlideObjects.Length; i++) {
			if (SlideObjects[i] != null) {
				float x = slideIn ? Mathf.Lerp(FromX(i), restX[i], r) : Mathf.Lerp(restX[i], FromX(i), r);
				Util.SetLocalX(SlideObjects[i].transform, x);
			}
		}
		if (r >= 1f) {
			if (slideIn) {
				slideIn = false;
				gameObject.SendMessage("OnMenuAnimationComplete", SendMessageOptions.DontRequireReceiver);
			} else {
				slideOut = false;
				if (onFadeOutComplete != null) {
					onFadeOutComplete();
				}
			}
		}
	}
}
