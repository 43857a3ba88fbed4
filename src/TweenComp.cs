/*
 * Tweens a GameObject's local position, local scale and UIRect alpha together from one set of
 * values to another, and each channel is switched on by its own flag. BaseProp is a serializable
 * bundle of settings. It copies itself onto a TweenComp either as the end values (ApplyToTweener)
 * or as the start values (ApplyToTweenerReverse), so callers fill the other end separately, for
 * example with SetStartToCurrentValue. Static helpers build reusable animation curves.
 */
using UnityEngine;

/// <summary>
/// Tween : Moving
/// Tween the object's position.
/// </summary>

public class TweenComp : UITweener
{
	/// <summary>
	/// BarbBaseParam
	/// </summary>
	[System.Serializable]
	public class BaseProp
	{
		public float time = 0f;
		public float delay = 0f;
		public bool enableAlpha = true;
		public bool enablePosition = true;
		public bool enableScale = true;
		
		public float alpha = 1f;
		public Vector3 position = Vector3.zero;
		public Vector3 scale = Vector3.one;
		/// <summary>
		/// The default curve rises from 0 to 1 at the midpoint and falls back to 0, so a tween
		/// using it ends where it started.
		/// </summary>
		public AnimationCurve anim = new AnimationCurve(new Keyframe[]{new Keyframe(0f, 0f),new Keyframe(0.5f, 1f),new Keyframe(1f, 0f)});
		
		public virtual void ApplyToTweener( TweenComp tweener )
		{
			tweener.delay			= this.delay;
			tweener.duration 		= this.time;
			tweener.animationCurve	= this.anim;
			tweener.toScale			= this.scale;
			tweener.toPosition		= this.position;
			tweener.toAlpha			= this.alpha;
			tweener.enableAlpha		= this.enableAlpha;
			tweener.enableScale		= this.enableScale;
			tweener.enablePosition	= this.enablePosition;
		}
		public virtual void ApplyToTweenerReverse( TweenComp tweener )
		{
			tweener.delay			= this.delay;
			tweener.duration 		= this.time;
			tweener.animationCurve	= this.anim;
			tweener.fromScale		= this.scale;
			tweener.fromPosition	= this.position;
			tweener.fromAlpha		= this.alpha;
			tweener.enableAlpha		= this.enableAlpha;
			tweener.enableScale		= this.enableScale;
			tweener.enablePosition	= this.enablePosition;
		}
		public virtual void Clear()
		{
			this.enableAlpha	= false;
			this.enablePosition	= false;
			this.enableScale	= false;
			this.scale 			= Vector3.one;
			this.position		= Vector3.zero;
			this.alpha			= 1f;
			this.time			= 0f;
			this.delay			= 0f;
			// After Clear every channel is off and the curve is the identity line, so a caller
			// must re-enable the channels it wants.
			this.anim			= TweenComp.CreateLinearCurve();
		}
	}
	
	/// <summary>
	/// Alpha value of the toggled effect.
	/// </summary>
	[Range(0f, 1f)] public float fromAlpha = 1f;
	[Range(0f, 1f)] public float toAlpha = 1f;
	public bool enableAlpha;
	
	/// <summary>
	/// Position
	/// </summary>
	public bool enablePosition;
	public Vector3 fromPosition;
	public Vector3 toPosition;
	public bool enableRefPosition;
	public bool enableFlipPosition;
	public Vector3 refPosition;
	
	/// <summary>
	/// Scale
	/// </summary>
	public bool enableScale;
	public Vector3 fromScale = Vector3.one;
	public Vector3 toScale = Vector3.one;
	
	UIRect mRect;
	Material mMat;
	bool mCached;

	/// <summary>
	/// Each enabled channel is a linear blend where factor 0 gives the from value and 1 gives the
	/// to value. Example: fromPosition (0,0,0), toPosition (10,0,0) and factor 0.25 give (2.5,0,0).
	/// With flip on this becomes (-2.5,0,0), and with refPosition (100,0,0) it lands at (97.5,0,0).
	/// </summary>
	override protected void OnUpdate (float factor, bool isFinished) {
		// Position
		if (enablePosition) {
			var pos = fromPosition * (1f - factor) + toPosition * factor;
			pos = enableFlipPosition? -pos : pos;
			transform.localPosition = enableRefPosition ? refPosition + pos : pos;
		}
		// Scale
		if (enableScale) {
			transform.localScale = fromScale * (1f - factor) + toScale * factor;
		}
		// Alpha
		if (rect && enableAlpha) {
			rect.alpha = fromAlpha * (1f - factor) + toAlpha * factor;
		}
	}

	// UIRect
	UIRect rect {
		// The UIRect is looked up only once. If none is found the first time, later reads return
		// null without searching again.
		get {
			if( !mCached && !mRect ) {
				mCached = true;
				mRect = GetComponent<UIRect>();
			}
			return mRect;
		}
	}

	//Material
	Material mat {
		get {
			if(!mCached && !rect && !mMat ) {
				mCached = true;
				
				Renderer ren = GetComponent<Renderer>();
				if ( ren != null ) mMat = ren.material;
				if ( mMat == null ) mRect = GetComponentInChildren<UIRect>();
			}
			return mMat;
		}
	}
	
	/// <summary>
	/// A reference position turns position tweens into offsets from refPosition instead of absolute
	/// local positions.
	/// </summary>
	public void SetRefPosition( Vector3 _refPos ){ enableRefPosition = true ; refPosition = _refPos ; }
	public void ResetRefPosition(){ enableRefPosition = false ; }
	
	public void test(){
	}

	/// <summary>
	/// Set From to current value.
	/// </summary>
	public override void SetStartToCurrentValue ()
	{
		this.fromScale		= base.transform.localScale;
		this.fromPosition	= base.transform.localPosition;
		if( this.rect )
		{
			this.fromAlpha	= this.rect.alpha;
		}
	}
	
	/// <summary>
	/// Set To to current value
	/// </summary>
    public override void SetEndToCurrentValue ()
	{
		this.toScale		= base.transform.localScale;
		this.toPosition		= base.transform.localPosition;
		if( this.rect )
		{
			this.toAlpha	= this.rect.alpha;
		}
	}
	
	#region CreateAnimationCurveFunction
	public static AnimationCurve CreateStraightCurve () 
	{
		AnimationCurve ret = new AnimationCurve();
		ret.AddKey(new Keyframe(0f, 1f));
		ret.AddKey(new Keyframe(1f, 1f));
		return ret;
	}
	public static AnimationCurve CreateLinearCurve () 
	{
		// tan(π/4) is 1, so both keys have slope 1 and the curve is the straight line y = x.
		float angle = Mathf.Tan( Mathf.PI / 4f );
		AnimationCurve ret = new AnimationCurve();
		ret.AddKey(new Keyframe(0f, 0f, angle, angle));
		ret.AddKey(new Keyframe(1f, 1f, angle, angle));
		return ret;
	}
	public static AnimationCurve CreateEaseInEaseOutCurve()
	{
		AnimationCurve ret = new AnimationCurve();
		// Zero tangents at both ends make the curve start and finish flat, easing in and out.
		ret.AddKey( new Keyframe(0f, 0f, 0f, 0f) );
		ret.AddKey( new Keyframe(1f, 1f, 0f, 0f) );
		return ret;
	}
	#endregion
}
