/*
 * Plays a stamina recovery effect and then closes the dialog. OnShown raises the panel's sorting
 * order and starts SetAnimation. That coroutine scales and fades the icon in, bursts a growing,
 * fading shadow copy, shows the cover and effect with a sound and a blinking icon, and finally
 * lifts and fades the icon. The lift's completion calls RsGUIManager.BackDialog.
 */
using UnityEngine;
using System.Collections;

public class UIRecoverStaminaDialog : UIDialog {

	[SerializeField]
	private UITexture Recovericon;						/// ライフ回復アイコン用
	[SerializeField]
	private TweenAlpha RecoverIconTweenAlpha;			/// ライフ回復アイコン明滅用
	[SerializeField]
	private GameObject Cover;							/// カバー
	[SerializeField]
	private GameObject HP_REOVER_FX;					/// 「HP満タン！」エフェクト

	private GameObject	shadow;
	
	public UIRecoverStaminaDialog () {
	}
	
	protected override void OnShown() {
		base.OnShown();

		GetComponent<UIPanel>().sortingOrder = 3000;

		StartCoroutine( SetAnimation() );
	}

	private IEnumerator SetAnimation() {

		// シャドウ用の複製
		shadow = NGUITools.AddChild( Recovericon.gameObject, Recovericon.gameObject );
		// The copy is created as a child of the icon and stays hidden until the 0.6 s scale-in
		// ends.
		shadow.SetActive( false );
		
		// ライフ回復アイコンをトゥイーン
		iTween.ScaleTo( Recovericon.gameObject, iTween.Hash("x",1.0f,"y",1.0f,"time",0.6f,"easetype",iTween.EaseType.easeInQuint) );

		// 背景も合わせて明るくする
		iTween.ValueTo( gameObject, iTween.Hash("from",0.0f,"to",1.0f,"time",0.6f,"onupdate","UpdateHandler"));

		// 0.6秒待ち
		yield return new WaitForSeconds(0.6f);

		// シャドウ表示
		shadow.SetActive( true );
		// iTween sends the oncomplete message to oncompletetarget, here this object, so
		// OnCompShadowAnimEnd destroys the shadow after 0.3 s.
		iTween.ScaleTo( shadow, iTween.Hash("x",2.0f,"y",2.0f,"time",0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompShadowAnimEnd", "oncompletetarget", gameObject) );
		iTween.ValueTo( gameObject, iTween.Hash("from",1.0f,"to",0.0f,"time",0.3f, "onupdate", "UpdateHandler2"));

		// カバーとエフェクト表示
		HP_REOVER_FX.SetActive( true );

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LIFE_RECOVER );

		Cover.SetActive( true );

		// 明滅開始。
		RecoverIconTweenAlpha.enabled = true;

		// 1秒待ち
		yield return new WaitForSeconds(1.0f);

		// ライフ回復アイコンを上にトゥイーン
		iTween.MoveAdd( Recovericon.gameObject, iTween.Hash("y" , 50.0f, "time" , 1.0f, "oncomplete", "OnCompRecoverAnimEnd", "oncompletetarget", gameObject) );

		// 背景も合わせて暗く
		iTween.ValueTo( gameObject, iTween.Hash("from",1.0f,"to",0.0f,"time",0.5f,"onupdate","UpdateHandler"));

		// カバー停止、明滅終了
		Cover.SetActive( false );
		RecoverIconTweenAlpha.enabled = false;
	}

	/// <summary>
	/// iTween ValueTo calls this by name on each update and passes the tweened 0-1 value, which
	/// becomes the icon's alpha. UpdateHandler2 does the same for the shadow, which may already be
	/// destroyed, hence its null check.
	/// </summary>
	private void UpdateHandler(float value) {
		Color color = new Color( Recovericon.color.r, Recovericon.color.g, Recovericon.color.b, value );
		Recovericon.color = color;
	}

	private void UpdateHandler2(float value) {
		if( null != shadow ) {
			UITexture tex = shadow.GetComponent<UITexture>();
			Color color = new Color( tex.color.r, tex.color.g, tex.color.b, value );
			tex.color = color;
		}
	}

	private void OnCompRecoverAnimEnd( ) {
		RsGUIManager.BackDialog(true);
	}

	private void OnCompShadowAnimEnd( ) {
		if( null != shadow ) {
			Destroy( shadow );
		}
	}

}
