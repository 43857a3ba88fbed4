/*
 * Plays a one-shot stamina recovery effect and then destroys its own object. ShowGUI starts
 * SetAnimation, which scales the icon up and fades it in over 0.6 s. A shadow copy of the icon
 * then grows to twice its size and fades out over 0.3 s, while an effect prefab spawns, an
 * optional sound plays and the icon blinks for 1 s. The icon then rises 50 units over 1 s and
 * fades out in 0.5 s. When the rise completes, OnCompRecoverAnimEnd hides the barrier and destroys
 * the object. While show is true, Update shows "CommonDialogBarrier" again every frame so input
 * stays blocked.
 */
using System.Collections;
using UnityEngine;

public class GUIViewRecoverStamina : GUICommonMultiViewAppend
{
	public static GUIViewRecoverStamina instance;

	[SerializeField]
	private exSprite Recovericon;

	[SerializeField]
	private GUISprite_Blink RecoverIconBlink;

	[SerializeField]
	private GUISprite_BlinkAlpha CoverBlinkAlpha;

	[SerializeField]
	private GameObject HP_REOVER_FX;

	[SerializeField]
	private bool PlaySe;

	private GameObject shadow;

	private bool show;

	private void Awake()
	{
		instance = this;
		base.Awake();
		// Blinking stays off until the icon has finished growing in the second stage of
		// SetAnimation.
		RecoverIconBlink.IsPlay = false;
		RecoverIconBlink.enabled = false;
		CoverBlinkAlpha.IsPlay = false;
		CoverBlinkAlpha.gameObject.SetActive(false);
	}

	protected override void Update()
	{
		base.Update();
		if (show)
		{
			GUIManager.ShowGUI("CommonDialogBarrier");
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		StartCoroutine(SetAnimation());
	}

	private IEnumerator SetAnimation()
	{
		// The shadow is a copy of the icon placed as its child, so it follows the icon's position
		// and scale.
		shadow = NGUITools.AddChild(Recovericon.gameObject, Recovericon.gameObject);
		shadow.SetActive(false);
		show = true;
		GUIManager.ShowGUI("CommonDialogBarrier");
		iTween.ScaleTo(Recovericon.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.6f, "easetype", iTween.EaseType.easeInQuint));
		// iTween calls UpdateHandler with values from 0 to 1, which become the icon's alpha, so
		// the fade-in runs alongside the 0.6 s scale.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.6f, "onupdate", "UpdateHandler"));
		yield return new WaitForSeconds(0.6f);
		shadow.SetActive(true);
		// oncompletetarget points at this object so that OnCompShadowAnimEnd here destroys the
		// shadow after 0.3 s.
		iTween.ScaleTo(shadow, iTween.Hash("x", 2f, "y", 2f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompShadowAnimEnd", "oncompletetarget", base.gameObject));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.3f, "onupdate", "UpdateHandler2"));
		// The effect is parented to this object, so it is destroyed along with the view.
		GameObject recoverFx = UnityEngine.Object.Instantiate(HP_REOVER_FX) as GameObject;
		recoverFx.transform.parent = base.gameObject.transform;
		if (PlaySe)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LIFE_RECOVER, false, false, 3);
		}
		CoverBlinkAlpha.gameObject.SetActive(true);
		RecoverIconBlink.enabled = true;
		RecoverIconBlink.IsPlay = true;
		yield return new WaitForSeconds(1f);
		// The fade lasts 0.5 s while the rise lasts 1 s, so the icon is invisible for the second
		// half; completion of the rise ends the effect.
		iTween.MoveAdd(Recovericon.gameObject, iTween.Hash("y", 50f, "time", 1f, "oncomplete", "OnCompRecoverAnimEnd", "oncompletetarget", base.gameObject));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "UpdateHandler"));
		RecoverIconBlink.IsPlay = false;
		CoverBlinkAlpha.IsPlay = false;
		CoverBlinkAlpha.gameObject.SetActive(false);
		RecoverIconBlink.enabled = false;
	}

	private void UpdateHandler(float value)
	{
		Color color = new Color(Recovericon.color.r, Recovericon.color.g, Recovericon.color.b, value);
		Recovericon.color = color;
	}

	private void UpdateHandler2(float value)
	{
		// The null check covers updates that arrive after OnCompShadowAnimEnd has destroyed the
		// shadow.
		if (null != shadow)
		{
			exSprite shadowSprite = shadow.GetComponent<exSprite>();
			Color color = new Color(shadowSprite.color.r, shadowSprite.color.g, shadowSprite.color.b, value);
			shadowSprite.color = color;
		}
	}

	private void OnCompRecoverAnimEnd()
	{
		show = false;
		GUIManager.HideGUI("CommonDialogBarrier");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnCompShadowAnimEnd()
	{
		if (shadow != null)
		{
			UnityEngine.Object.Destroy(shadow);
		}
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		// The shadow is destroyed here too in case its own animation never reached its end.
		if (shadow != null)
		{
			UnityEngine.Object.Destroy(shadow);
		}
		instance = null;
	}
}
