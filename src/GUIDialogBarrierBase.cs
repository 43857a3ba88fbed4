/*
 * Fades the sprite of a dialog barrier. Showing animates its alpha to 0.65, and hiding animates it
 * to 0 and then deactivates the object. The no-fade hide only stops a running fade. Both fades
 * first drop any tween on the object and do nothing without an exSprite.
 */
using UnityEngine;

public class GUIDialogBarrierBase : GUIBase {

	exSprite exsp = null;

	[SerializeField]
	private float fadeInTime = 0.1f;
	[SerializeField]
	private float fadeOutTime = 0.5f;

	protected override void Awake() {
		base.Awake();
		
		exsp = gameObject.GetComponent<exSprite>();
	}

	// 表示の際はfade。
	public override void ShowGUI() {
		base.ShowGUI();

		//fade　表示開始時、半透明にする。
		FadeOut();
	}

	// 非表示はfade
	public override void HideGUI() {
		base.HideGUI();
		
		FadeIn();
	}

	public override void HideGUINoFade() {
		base.HideGUINoFade();
		
		FadeIn(false);
	}
	
	// fade。
	public void FadeOut() {
		if(null == exsp ) return;
		
		Util.DeleteITween(gameObject);

		// Starts from the current alpha, so a fade that was cut short carries on from where it
		// stopped.
		iTween.ValueTo(gameObject, iTween.Hash(  "from", exsp.color.a , 
										"to"  , 0.65f, 
										"delay", 0.1f, 
										"time", fadeOutTime, 
										"easetype", iTween.EaseType.linear, 
										"onupdate", "FadeUpdate"));
	}

	// fade。
	public void FadeIn(bool isFade = true) {
		if(null == exsp ) return;
		
		Util.DeleteITween(gameObject);

		// With isFade false nothing is animated, so OnCompleteFadeIn never runs and the object
		// stays active.
		if(isFade) {
			iTween.ValueTo(gameObject, iTween.Hash(  "from", exsp.color.a , 
											"to"  , 0, 
											"delay", 0.1f, 
											"time", fadeInTime, 
											"easetype", iTween.EaseType.linear, 
											"onupdate", "FadeUpdate",
	                   		 				"oncomplete", "OnCompleteFadeIn" ));
		}
	}
	
	/// <summary>
	/// Receives each interpolated alpha from ValueTo and keeps the colour channels unchanged.
	/// </summary>
	private void FadeUpdate(float a) {
		exsp.color = new Color(exsp.color.r, exsp.color.g, exsp.color.b, a);
	}

	private void OnCompleteFadeIn() {
		gameObject.SetActive(false);
	}
}
