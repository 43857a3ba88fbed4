// Stand-in of the NGUI library: UITweener, which moves a factor from 0 to 1 over its duration on the engine's frames and tells onFinished, and TweenAlpha, which fades a widget with it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDelayLeft;
	bool mForward = true;

	// the component on go (added when missing), set to run forward from the start over duration
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) {
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.mDelayLeft = comp.delay;
		comp.enabled = true;
		return comp;
	}

	// plays forward from where the tween is
	public void Play()
	{
		mForward = true;
		mDelayLeft = delay;
		enabled = true;
	}

	// back to the start, shown at once
	public void ResetToBeginning()
	{
		mFactor = mForward ? 0f : 1f;
		mDelayLeft = delay;
		Sample(mFactor, false);
	}

	public virtual void SetStartToCurrentValue() { }
	public virtual void SetEndToCurrentValue() { }

	void Sample(float factor, bool isFinished)
	{
		float value = animationCurve != null ? animationCurve.Evaluate(Mathf.Clamp01(factor)) : Mathf.Clamp01(factor);
		OnUpdate(value, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected virtual void Update()
	{
		if (mDelayLeft > 0f) {
			mDelayLeft -= Time.deltaTime;
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += mForward ? step : -step;

		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			if (mFactor < 0f) mFactor += (float)System.Math.Ceiling(-mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = false; }
			if (mFactor < 0f) { mFactor = -mFactor; mForward = true; }
		}

		if (style == Style.Once && (mForward ? mFactor >= 1f : mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			Sample(mFactor, false);
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (mRect == null) {
			mRect = GetComponent<UIRect>();
		}
		if (mRect != null) {
			mRect.alpha = Mathf.Lerp(from, to, factor);
		}
	}
}
