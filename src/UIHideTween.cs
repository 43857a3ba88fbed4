/*
 * Show activates the object and fades toward orgAlpha, and Hide fades toward 0. Both first stop
 * any running fade, so the latest request wins and the earlier one's callbacks never run. With no
 * animation, a duration of 0, or an inactive object, the alpha is set at once and the callbacks
 * run inside the same call. Hide never deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIBase の出し入れ。Show で不透明度を orgAlpha へ、Hide で 0 へ duration 秒かけて変え (アニメーション
/// 無しならすぐに)、終わると CallbackOnShown / CallbackOnHidden を実行し、同じオブジェクトに
/// OnShown / OnHidden を送る。recursive なら子の UIRect もまとめて変える。
/// </summary>
public class UIHideTween : MonoBehaviour
{
	public float duration = 0.2f;

	/// <summary>
	/// 出した時の不透明度。
	/// </summary>
	public float orgAlpha = 1f;

	public List<EventDelegate> CallbackOnShown = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnHidden = new List<EventDelegate>();

	public void Show(bool anim, bool recursive)
	{
		gameObject.SetActive(true);
		Play(orgAlpha, anim, recursive, true);
	}

	public void Hide(bool anim, bool recursive)
	{
		Play(0f, anim, recursive, false);
	}

	private void Play(float to, bool anim, bool recursive, bool show)
	{
		StopAllCoroutines();
		// A coroutine cannot be started on an inactive object, hence the activeInHierarchy check.
		if (anim && duration > 0f && gameObject.activeInHierarchy) {
			StartCoroutine(Fade(to, recursive, show));
		} else {
			SetAlpha(to, recursive);
			Finish(show);
		}
	}

	private UIRect[] Targets(bool recursive)
	{
		if (recursive) {
			return GetComponentsInChildren<UIRect>(true);
		}
		UIRect rect = GetComponent<UIRect>();
		return rect != null ? new UIRect[] { rect } : new UIRect[0];
	}

	private void SetAlpha(float a, bool recursive)
	{
		foreach (UIRect rect in Targets(recursive)) {
			rect.alpha = a;
		}
	}

	private IEnumerator Fade(float to, bool recursive, bool show)
	{
		UIRect[] targets = Targets(recursive);
		// Each target fades from its own starting alpha, so targets with different alphas all
		// reach the end value together.
		float[] from = new float[targets.Length];
		for (int i = 0; i < targets.Length; i++) {
			from[i] = targets[i].alpha;
		}
		float t = 0f;
		while (t < duration) {
			for (int i = 0; i < targets.Length; i++) {
				targets[i].alpha = Mathf.Lerp(from[i], to, t / duration);
			}
			yield return null;
			t += Time.deltaTime;
		}
		// The loop can stop just short of the end value, so the final alpha is set exactly before
		// the callbacks run.
		SetAlpha(to, recursive);
		Finish(show);
	}

	private void Finish(bool show)
	{
		if (show) {
			EventDelegate.Execute(CallbackOnShown);
			gameObject.SendMessage("OnShown", SendMessageOptions.DontRequireReceiver);
		} else {
			EventDelegate.Execute(CallbackOnHidden);
			gameObject.SendMessage("OnHidden", SendMessageOptions.DontRequireReceiver);
		}
	}
}
