/*
 * Gives a button press and click feedback. Pressing tweens toward the onPressProp values,
 * releasing or dragging out tweens back to the stored origin, and a click plays the onClickProp
 * tween starting from that origin. One TweenComp, created lazily on this GameObject, is shared by
 * all three animations, so each one reconfigures it before playing. In Awake, presets fill the
 * sound, command value and animation settings. Click, press and long-press callbacks are gated by
 * callbackMask.
 */
using UnityEngine;
using System;
using System.Collections.Generic;		//List

/// <summary>
/// UIButtonTween
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class UIButtonTween : MonoBehaviour {
	#region Params
	/// <summary>
	/// ボタンのタイプのプリセット
	/// </summary>
	public enum Preset{
		None = 0,
		Custom,
		Accept,
		Cancel,
	};
	public Preset preset = Preset.Accept;

	/// <summary>
	/// 演出エフェクトのプリセット
	/// </summary>
	public enum AnimationPreset{
		NoneAnime = 0,
		CustomAnime,
		ButtonToSmall,
		ButtonToLarge,
		LikeTsumTsum,
		LikeMillionChain,
	}
	public AnimationPreset animPreset;

	#region Delegate
	/// <summary>
	/// 以下で通知するボタンのタイプ
	/// </summary>
	public enum CallbackMask {
		None		= 0,
		Click		= (1 << 0),
		Press		= (1 << 1),
		LongPress	= (1 << 2),
	};
	/// <summary>
	/// Flags combine. For example, Click | LongPress (value 5) fires the click and long-press
	/// callbacks but not the press ones.
	/// </summary>
	[RsBitMask(typeof(CallbackMask))]
	public CallbackMask callbackMask = CallbackMask.Click;
	public bool callbackOnPress;
	
	/// <summary>
	/// 指定したタイプが発生した場合に通知する処理
	/// </summary>
	public List<EventDelegate> CallbackOnClick = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnPress = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnLongPress = new List<EventDelegate>();
	
	/// <summary>
	/// 通知する値
	/// </summary>
	public int commandValue;
	
	[Serializable]
	public class TweenProp:TweenComp.BaseProp{
		public GameSoundManager._SOUND_SE soundId	= 0;
		public UITweener.Style style;
	}
	public TweenProp onPressProp	= new TweenProp();
	public TweenProp onClickProp	= new TweenProp();
	#endregion
	#region Pressed
	/// <summary>
	/// 演出再生中に、押してもImpactを効かせない
	/// </summary>
	private bool m_clicked;

	/// <summary>
	/// Longpush event call support
	/// </summary>
	private float mLongtapStarttime;
	public float longTapTime = 1f;
	public bool isPressed { get; set; }
	#endregion
	#region Position
	public float orgAlpha = 1f;
	public Vector3 orgPosition = Vector3.zero; 
	public Vector3 orgScale = Vector3.one;
	#endregion
	#endregion

	#region Components
	/// <summary>
	/// UISpriteのキャッシュ
	/// </summary>
	UISprite _uiSprite;
	private UISprite uiSprite{ get{ if(_uiSprite == null){_uiSprite = GetComponent<UISprite>();} return _uiSprite; } }

	/// <summary>
	/// Colliderのキャッシュ
	/// </summary>
	BoxCollider2D _col;
	private BoxCollider2D col { get { if (_col == null){ _col = (GetComponent<BoxCollider2D>() ?? gameObject.AddComponent<BoxCollider2D>()); } return _col; } }
	public bool activeCollider{ get{return col.enabled;} set{col.enabled = value ;} }

	//Animation
	TweenComp tw; //1.再生、2.保持の２つしかすることないからクラスメンバで処理する。
	#endregion

	#region Play method
	/// <summary>
	/// Armed on press when long press is in the mask, and consumed by Update once the hold time has
	/// passed.
	/// </summary>
	bool longtaptriggered;
	void OnClick()
	{
		//Alpha消し中、アニメーション中にクリックを受けたら何もしないで抜ける。
		if ( m_clicked ) return;
		m_clicked = true;

		// Begin is called only for the first animation. After that the same tweener is reused and
		// fully reconfigured.
		tw = tw ?? UITweener.Begin<TweenComp>(this.gameObject, this.onClickProp.time);

		//PROPERTY
		onClickProp.ApplyToTweener( tw );
		// The click tween always starts from the stored origin, not from the current pressed
		// state.
		tw.fromAlpha	= this.orgAlpha;
		tw.fromPosition	= this.orgPosition;
		tw.fromScale	= this.orgScale;
		tw.style = UITweener.Style.Once;

		// Set replaces any earlier finish handler, so repeated clicks do not stack callbacks.
		EventDelegate.Set (tw.onFinished,
		                   () => {
			m_clicked = false;
		});
		
		tw.ResetToBeginning();
		tw.Play (); // PlayForward()
		
		GameSoundManager.Instance.playSE ( this.onClickProp.soundId, false, false, 3 ); //SE播放

		// Callbacks run at click time, without waiting for the tween to end.
		if( (callbackMask & CallbackMask.Click) != 0 ){ EventDelegate.Execute( CallbackOnClick ); } //Callback
	}

	//ここが起動している場合はオブジェクトは有効化されているので演出は安全に行えるはず
	void OnEnable(){
		this.isPressed = false;
		this.transform.localScale = this.orgScale ;
	}
	void OnPress( bool isPress )
	{
		if ( m_clicked ) return;
		
		// 長押しイベント発生可否
		if (isPress == true)
		{
			mLongtapStarttime = Time.time;
			if( (callbackMask & CallbackMask.LongPress ) != 0 ){
				longtaptriggered = true ;
			}
		}
		else
		{
			longtaptriggered = false ;
		}
		
		// Only a change of pressed state restarts the tween, so repeated press events with the
		// same state do nothing.
		if ( isPressed != isPress ){
			isPressed = isPress;	//without animation
			
			tw = tw ?? UITweener.Begin<TweenComp>(this.gameObject, this.onPressProp.time);
			
			if( isPress )
			{
				//PROPERTY
				onPressProp.ApplyToTweener( tw );
				tw.SetStartToCurrentValue();
				
				tw.ResetToBeginning();
				tw.Play ();
				
				GameSoundManager.Instance.playSE ( this.onPressProp.soundId, false, false, 3 ); //SE
				
				if( (callbackMask & CallbackMask.Press) != 0 ){ EventDelegate.Execute( CallbackOnPress ); } //Callback
			}
			else
			{
				//PROPERTY
				onPressProp.ApplyToTweener( tw );
				// On release the tween starts from the current transform, which may be
				// half-pressed, and its end is overwritten with the origin. This makes the button
				// return smoothly from wherever the press tween left it.
				tw.SetStartToCurrentValue();
				
				tw.ResetToBeginning();
				tw.toAlpha		= this.orgAlpha;
				tw.toPosition	= this.orgPosition;
				tw.toScale		= this.orgScale;
				tw.style = UITweener.Style.Once;
				tw.Play();
			}
		}
	}
	void OnDragOut() { OnPress( false ) ; }
	#endregion

	#region Preset method/etc
	#region Awake
	void Awake(){
		//Original Value
		SetOriginByCurrent ();
		
		//Presetで以下２つの値を上書き
		if (preset != Preset.Custom ) {
			ApplyPreset();
		}
		// ApplyPreset may have changed animPreset just before this check, so the Accept, Cancel
		// and None presets also decide the animation.
		if (animPreset != AnimationPreset.CustomAnime) {
			ApplyAnimPreset();
		}
	}
	#endregion
	
	#region Update
	void Update() {
		if (longtaptriggered)
		{
			// Example: with longTapTime 1 and a press at Time.time 3.0, the long-press callbacks
			// fire on the first frame after 4.0, and only once per press.
			if (Time.time - mLongtapStarttime > longTapTime)
			{
				EventDelegate.Execute (CallbackOnLongPress);
				longtaptriggered = false;
			}
		}
	}
	#endregion
	
	#region API
	public void SetOriginByCurrent(){
		// The alpha origin is fixed at 1 rather than read from the widget.
		this.orgAlpha = 1f;
		this.orgPosition = transform.localPosition ;
		this.orgScale = transform.localScale ;
	}

	#region Callback Sample
	public void Click( int a ){ Debug.Log ( "Click" + a ) ; }
	public void Press( int a ){ Debug.Log ( "Press" + a ) ; }
	public void LongPress( int a ){ Debug.Log ( "LongPress" + a ) ; }
	#endregion
	#region Set PlayPreset
	public void ApplyPreset()
	{
		// Clear wipes both props before the switch, so any preset other than Custom replaces tween
		// values set in the inspector.
		if (this.preset != Preset.Custom) {
			//keep settings of Included position,scale,alpha.
			onPressProp.Clear();
			onClickProp.Clear();
		}
		switch (this.preset) {
		case Preset.Accept:
			this.onPressProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_NONE;
			this.onClickProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_OK;
			
			this.animPreset		= AnimationPreset.ButtonToSmall;
			this.commandValue	= RsCommandValue.OK;
			break;
		case Preset.Cancel:
			this.onPressProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_NONE;
			this.onClickProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_CANCEL;
			
			this.animPreset 	= AnimationPreset.ButtonToSmall;
			this.commandValue 	= RsCommandValue.Cancel;
			break;
		case Preset.None:
			this.onPressProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_NONE;
			this.onClickProp.soundId		= GameSoundManager._SOUND_SE._SOUND_SE_NONE;
			
			this.animPreset 	= AnimationPreset.NoneAnime;
			this.commandValue 	= RsCommandValue.None;
			break;
		case Preset.Custom:
			break;
		}
	}
	#endregion
	#region Set Animation Preset
	public void ApplyAnimPreset ()
	{
		switch (this.animPreset) {
		case AnimationPreset.ButtonToSmall:
			// Set changes the Vector3 field of the prop object in place.
			onPressProp.scale.Set		( 0.9f, 0.9f, 0.9f );
			onPressProp.time			= 0.15f;
			onPressProp.delay			= 0.0f;
			onPressProp.anim			= CreateAnimationCurve(new float[]{0f,1f});
			onPressProp.enableScale		= true;

			onClickProp.scale.Set		( 1.2f, 1.2f, 1.2f );
			onClickProp.time			= 0.15f;
			onClickProp.delay			= 0.0f;
			// Example: with orgScale 1, this curve starts the click at 1×0.35 + 1.2×0.65 = 1.13,
			// peaks at 1.2 halfway through and returns to 1 at the end.
			onClickProp.anim			= CreateAnimationCurve(new float[]{0.65f,1f,0f});
			onClickProp.enableScale		= true;
			break;
		case AnimationPreset.ButtonToLarge:
			onPressProp.scale.Set		( 1.1f, 1.1f, 1.1f );
			onPressProp.time			= 0.15f;
			onPressProp.delay			= 0.0f;
			onPressProp.anim			= CreateAnimationCurve(new float[]{0f,1f});
			onPressProp.enableScale		= true;
			
			onClickProp.scale.Set		( 1.3f, 1.3f, 1.3f );
			onClickProp.time			= 0.15f;
			onClickProp.delay			= 0.0f;
			onClickProp.anim			= CreateAnimationCurve(new float[]{0.8f,1f,0f});
			onClickProp.enableScale		= true;
			break;
		case AnimationPreset.LikeTsumTsum:
			onPressProp.scale.Set		( 1.1f, 1.1f, 1.1f );
			onPressProp.time			= 0.15f;
			onPressProp.delay			= 0.0f;
			onPressProp.anim			= CreateAnimationCurve(new float[]{0f,1f});
			onPressProp.enableScale		= true;
			
			onClickProp.scale.Set		( 1.5f, 1.5f, 1.5f );
			onClickProp.time			= 0.25f;
			onClickProp.delay			= 0.0f;
			onClickProp.anim			= CreateAnimationCurve(new float[]{0.5f, -0.4f, 0.3f, -0.2f, 0.1f, 0f});
			onClickProp.enableScale		= true;
			break;
		case AnimationPreset.CustomAnime:
			break;
		case AnimationPreset.NoneAnime:
			// Only the channel flags are cleared here. Time, curve and target values stay as they
			// were.
			onPressProp.enableAlpha		= false;
			onPressProp.enablePosition	= false;
			onPressProp.enableScale		= false;
			onClickProp.enableAlpha		= false;
			onClickProp.enablePosition	= false;
			onClickProp.enableScale		= false;
			break;
		}
	}
	private AnimationCurve CreateAnimationCurve( float[] val )
	{
		AnimationCurve ac = new AnimationCurve();
		if( 2 <= val.Length ){
			for (int i = 0; i < val.Length; i++) 
			{
				// Keys are spaced evenly over 0..1, so three values give keys at 0, 0.5 and 1.
				// Fewer than two values leave the curve with no keys.
				ac.AddKey( new Keyframe( i / (float)(val.Length - 1), val[i], 0.0f, 0.0f ) ) ;
			}
		}
		return ac;
	}
	#endregion
	#endregion
	#endregion
}
