/*
 * Plays open and close animations for a window through iTween, either scaling it from or to a tiny
 * or doubled size or sliding it along local X. When a tween ends, iTween sends OnOpenedWindow or
 * OnKickedWindow to the same GameObject. Closing then deactivates the window, and subclasses can
 * override both hooks.
 */
using UnityEngine;

public class NGUICommonUI : MonoBehaviour
{
	public enum WINDOW_EFFECT_TYPE
	{
		POPUP,
		DROP,
		SLIDE_FR,
		SLIDE_FL,
	}

	/// <summary>
	/// POP_SCALE is a near-zero size and DROP_SCALE twice the normal size; SLIDE_POS is the local X
	/// distance a slide starts from or ends at.
	/// </summary>
	private const float POP_SCALE = 0.01f;
	private const float DROP_SCALE = 2.0f;
	private const float SLIDE_POS = 680.0f;

	Vector3		m_OrgPosition;
	Vector3		m_OrgScale;


	private void CheckOriginalTransform()
	{
	}


	// windowを出すアニメーション発生
	public void WindowInAnim(WINDOW_EFFECT_TYPE _type = WINDOW_EFFECT_TYPE.POPUP, float _delay = 0.0f)
	{
		CheckOriginalTransform();

		Vector3 org_s = m_OrgScale;
		Vector3 org_p = m_OrgPosition;

		// Each case first snaps the window to its start pose, then tweens to unit x/y scale or to
		// local X 0 over 0.3 seconds, after _delay.
		switch(_type)
		{
		case WINDOW_EFFECT_TYPE.POPUP:
			transform.localScale = new Vector3(POP_SCALE, POP_SCALE, 1.0f);
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay, "oncomplete", "OnOpenedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.DROP:
			transform.localScale = new Vector3(DROP_SCALE, DROP_SCALE, 1.0f);
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay, "oncomplete", "OnOpenedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FR:
			Util.SetLocalX (gameObject.transform , SLIDE_POS);
			iTween.MoveTo(gameObject, iTween.Hash("x", 0 , "time", 0.3f, "islocal", true, "easeType", "linear", "delay", _delay, "oncomplete", "OnOpenedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FL:
			Util.SetLocalX (gameObject.transform , -SLIDE_POS);
			iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 0.3f, "islocal", true, "easeType", "linear", "delay", _delay, "oncomplete", "OnOpenedWindow"));
			break;
		}

		// The window is activated here, so a hidden window becomes visible while it animates in.
		gameObject.SetActive(true);
	}


	// windowを閉じるアニメーション発生
	public void WindowOutAnim(WINDOW_EFFECT_TYPE _type = WINDOW_EFFECT_TYPE.POPUP, float _delay = 0.0f)
	{
		CheckOriginalTransform();

		Vector3 org_s = m_OrgScale;
		Vector3 org_p = m_OrgPosition;

		switch(_type)
		{
		// Closing starts from the current pose, so nothing is snapped; SLIDE_FR moves out to +680
		// and SLIDE_FL to -680.
		case WINDOW_EFFECT_TYPE.POPUP:
			iTween.ScaleTo(gameObject, iTween.Hash("x", POP_SCALE, "y", POP_SCALE, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay, "oncomplete", "OnKickedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.DROP:
			iTween.ScaleTo(gameObject, iTween.Hash("x", DROP_SCALE, "y", DROP_SCALE, "time", 0.3f, "islocal", true, "easeType", "spring", "delay", _delay, "oncomplete", "OnKickedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FR:
			iTween.MoveTo(gameObject, iTween.Hash("x", SLIDE_POS , "time", 0.3f, "islocal", true, "easeType", "linear", "delay", _delay, "oncomplete", "OnKickedWindow"));
			break;
		case WINDOW_EFFECT_TYPE.SLIDE_FL:
			iTween.MoveTo(gameObject, iTween.Hash("x", -SLIDE_POS, "time", 0.3f, "islocal", true, "easeType", "linear", "delay", _delay, "oncomplete", "OnKickedWindow"));
			break;
		}

		gameObject.SetActive(true);
	}


	// iTween
	virtual protected void OnKickedWindow()
	{
		// Runs when a close tween ends and hides the window until the next WindowInAnim.
		gameObject.SetActive(false);
	}


	// iTween
	virtual protected void OnOpenedWindow()
	{
	}
}
