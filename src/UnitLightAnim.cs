/*
 * Pulses a UISprite: alpha rises at fadeInSpeed until it passes alpha, then falls at fadeOutSpeed
 * until it drops below zero. animStart begins a pulse. At the end of a pulse, the object restarts
 * when isLoop is set, or otherwise deactivates and clears isRainbow. With isRainbow on, Update
 * also cycles the sprite's colour every frame through colorchange.
 */
using UnityEngine;

public class UnitLightAnim : MonoBehaviour {
	[SerializeField]
	private UISprite uiSprite;
	
	[SerializeField]
	private float delay;
	
	[SerializeField]
	private bool isLoop;
	
	[SerializeField]
	private bool isRainbow;
	
	private int rainbowCnt;
	
	public enum _STATE
	{
		_NOMAL = 0,
		_FADEIN,
		_FADEOUT
	};
	
	public _STATE state = _STATE._NOMAL;
	
	[SerializeField]
	private float fadeInSpeed = 3;

	public float FadeInSpeed {
		get {
			return this.fadeInSpeed;
		}
		set {
			fadeInSpeed = value;
		}
	}
	
	[SerializeField]
	private float fadeOutSpeed = 1;
	
	public float FadeOutSpeed {
		get {
			return this.fadeOutSpeed;
		}
		set {
			fadeOutSpeed = value;
		}
	}
	
	public bool IsLoop {
		get {
			return this.isLoop;
		}
		set {
			isLoop = value;
		}
	}
	
	[SerializeField]
	private float alpha = 0.7f;
	
	public float Alpha {
		get {
			return this.alpha;
		}
		set {
			alpha = value;
		}
	}
	
	public bool IsRainbow {
		get {
			return this.isRainbow;
		}
		set {
			isRainbow = value;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start takes the UISprite on this object, replacing any reference assigned in the
		// inspector.
		uiSprite = this.gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(this.state)
		{
		case _STATE._NOMAL:
			break;
		case _STATE._FADEIN:
			if(this.uiSprite.alpha <= this.alpha)
			{
				this.uiSprite.alpha += Time.deltaTime * this.fadeInSpeed;
			}
			else
			{
				state = UnitLightAnim._STATE._FADEOUT;
			}
			break;
		case _STATE._FADEOUT:
			if(this.uiSprite.alpha >= 0)
			{
				this.uiSprite.alpha -= Time.deltaTime * this.fadeOutSpeed;
			}
			else
			{
				if(this.isLoop == false)
				{
					this.state = UnitLightAnim._STATE._NOMAL;
					this.isRainbow = false;
					this.gameObject.SetActive(false);
				}
				else
				{
					// A loop restarts from alpha 0 through animStart, so the current colour and
					// speeds are kept.
					this.animStart();
				}
			}
			break;
		}
		
		if(this.isRainbow)
		{
			this.colorchange();
		}
	}
	
	/// <summary>
	/// 演出スタート
	/// </summary>
	public void animStart()
	{
		this.gameObject.SetActive(true);
		this.uiSprite.alpha = 0;
		this.state = _STATE._FADEIN;
	}
	
	/// <summary>
	/// Overload that also sets both speeds and the tint before starting the pulse.
	/// </summary>
	public void animStart(float fadeInSpeed, float fadeOutSpeed, Color color)
	{
		this.gameObject.SetActive(true);
		this.FadeInSpeed = fadeInSpeed;
		this.FadeOutSpeed = fadeOutSpeed;
		this.uiSprite.color = color;
		this.uiSprite.alpha = 0;
		this.state = _STATE._FADEIN;
	}
	
	/// <summary>
	/// 演出リセット
	/// </summary>
	public void Reset()
	{
		state = UnitLightAnim._STATE._NOMAL;
		this.uiSprite.alpha = this.alpha;
		this.gameObject.SetActive(false);
	}
	
	//================================
	/// レインボー光
	private void colorchange(){
		if(this.uiSprite.gameObject.activeSelf)
		{
			if(rainbowCnt>12){
				this.uiSprite.color = Util.convertColor (204, 102, 102, this.uiSprite.alpha * 255);
			}else if(rainbowCnt>9){
				this.uiSprite.color = Util.convertColor (0, 255, 255, this.uiSprite.alpha * 255);
			}else if(rainbowCnt>6){
				this.uiSprite.color = Util.convertColor (102, 255, 102, this.uiSprite.alpha * 255);
			}else if(rainbowCnt>3){
				this.uiSprite.color = Util.convertColor (255, 255, 255, this.uiSprite.alpha * 255);
			}else if(rainbowCnt>0){
				this.uiSprite.color = Util.convertColor (255, 0, 255, this.uiSprite.alpha * 255);
			}

			rainbowCnt--;

			if(rainbowCnt <= 0){
				rainbowCnt = 15;
			}
		}
	}
}
