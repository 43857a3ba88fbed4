/*
 * Drives a barrier texture's alpha with iTween value tweens: showing raises it from its current
 * alpha to 0.65, hiding lowers it to 0 and then deactivates the object, and the no-fade hide only
 * cancels any running tween.
 */
using UnityEngine;

public class GUIDialogBarrierNGUIBase : GUIBase
{
	[SerializeField] private UITexture texture;
	[SerializeField] private float fadeInTime = 0.1f;
	[SerializeField] private float fadeOutTime = 0.5f;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		FadeOut();
	}

	public override void HideGUI()
	{
		base.HideGUI();
		FadeIn(true);
	}

	public override void HideGUINoFade()
	{
		base.HideGUINoFade();
		FadeIn(false);
	}

	public void FadeOut()
	{
		if( null == texture )
			return;

		// Stops any tween already running on this object, so a show and a hide never drive the
		// alpha at the same time.
		Util.DeleteITween(gameObject);
		iTween.ValueTo( gameObject, iTween.Hash( "from", texture.color.a, "to", 0.65f, "delay", 0.1f, "time", fadeOutTime, "easetype", iTween.EaseType.linear, "onupdate", "FadeUpdate" ) );
	}

	public void FadeIn(bool isFade = true)
	{
		if( null == texture )
			return;

		Util.DeleteITween(gameObject);

		if(isFade == true)
		{
			iTween.ValueTo( gameObject, iTween.Hash( "from", texture.color.a, "to", 0, "delay", 0.1f, "time", fadeInTime, "easetype", iTween.EaseType.linear, "onupdate", "FadeUpdate", "oncomplete", "OnCompleteFadeIn" ) );
		}
	}

	/// <summary>
	/// iTween reaches this through the "onupdate" name string, so renaming it stops every alpha
	/// change.
	/// </summary>
	void FadeUpdate(float a)
	{
		texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, a);
	}
	
	void OnCompleteFadeIn()
	{
		gameObject.SetActive(false);
	}
}
