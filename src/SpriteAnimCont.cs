/*
 * Fades a UIWidget in or out after an optional delay, driven by state and advanced in Update.
 * fadeInStart and fadeOutStart activate the object, arm delayCount from delay and set the state.
 * Update holds the alpha until delayCount reaches zero, then moves it by fadeSpeed per second.
 */
using UnityEngine;

public class SpriteAnimCont : MonoBehaviour {
	[SerializeField]
	private UIWidget uiWidget;
	
	[SerializeField]
	private float delay;
			
	private float delayCount = 0;
	
	public enum _STATE
	{
		_NOMAL = 0,
		_FADEIN,
		_FADEOUT
	};
	
	public _STATE state = _STATE._NOMAL;
	
	[SerializeField]
	private int fadeSpeed = 3;
	
	public float Delay {
		get {
			return this.delay;
		}
		set {
			delay = value;
		}
	}
	
	public int FadeSpeed {
		get {
			return this.fadeSpeed;
		}
		set {
			fadeSpeed = value;
		}
	}
	
	[SerializeField]
	private float alpha = 1.0f;
	
	public float Alpha {
		get {
			return this.alpha;
		}
		set {
			alpha = value;
		}
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
		switch(this.state)
		{
		case _STATE._NOMAL:
			break;
		case _STATE._FADEIN:
			if(this.delayCount <= 0)
			{
				uiWidget.alpha += Time.deltaTime * fadeSpeed;
				
				if(this.uiWidget.alpha >= this.alpha)
				{
					this.state = _STATE._NOMAL;
					this.delayCount = delay;
					this.uiWidget.alpha = this.alpha;
				}
			}
			break;
		case _STATE._FADEOUT:
			if(this.delayCount <= 0)
			{
				uiWidget.alpha -= Time.deltaTime * fadeSpeed;
				if(this.uiWidget.alpha <= 0)
				{
					this.state = _STATE._NOMAL;
					this.delayCount = delay;
					this.uiWidget.alpha = this.alpha;
					this.gameObject.SetActive(false);
				}
			}
			break;
		}
		
		if(this.delayCount < 0)
		{
			this.delayCount = 0;
		}
		else
		{
			this.delayCount -= Time.deltaTime;
		}
	}
	
	public void fadeInStart()
	{
		this.gameObject.SetActive(true);
		this.uiWidget.alpha = 0;
		this.delayCount = delay;
		this.state = _STATE._FADEIN;
	}
	
	public void fadeOutStart()
	{
		this.gameObject.SetActive(true);
		this.delayCount = delay;
		this.state = _STATE._FADEOUT;
	}
	
	public void Reset()
	{
		this.state = _STATE._NOMAL;
		this.delayCount = delay;
		// Restores full opacity rather than the alpha target.
		this.uiWidget.alpha = 1.0f;
	}
}
