/*
 * Blinks the color of the exSpriteBorder on the same object as a per-frame state machine: WAIT
 * holds color_base for waitForBase frames, BASE2BLINK steps each RGB channel toward color_blink by
 * blinkSpeed per frame, BLINK2BASE steps back, then it waits again. Clearing IsPlay switches to
 * STOP, which holds color_base; setting it again restarts from WAIT.
 */
using UnityEngine;

/// <summary>
/// exSpriteBorder の色をオプション設定で点滅させる
/// </summary>
public class GUIBorder_Blink: MonoBehaviour {

	enum	eFLOW
	{
		BASE2BLINK,BLINK2BASE,WAIT,STOP
	};

	#region Field
	public Color		color_base		= Color.white;
	public Color		color_blink		= Color.white;

	public	float		blinkSpeed		= 10.0f;
	public int 			waitForBase		= 100;		//	ベースカラーの固定時間

	public bool			IsPlay			= true;

	eFLOW				m_eFlow			= eFLOW.STOP;
	Color				m_ColorNow;
	int					m_sWaitCounter	= 0;
	#endregion


	#region Mono
	// Use this for initialization
	public void Awake () {
		m_sWaitCounter		= waitForBase;
		color_base.a			= 255.0f;
		color_blink.a			= 255.0f;
	}
	
	// Update is called once per frame
	public void Update () {

		// The border is looked up every frame; without one nothing is written.
		exSpriteBorder	obj		= transform.GetComponent<exSpriteBorder>();
		if( null == obj )
		{
			Debug.Log("BORDER BLINK :: SpriteFont is NULL!!!");
			return;
		}
		if( IsPlay )
		{
			if( m_eFlow == eFLOW.STOP ){
				// The counter is set to its limit, so the first WAIT frame ends at once and the
				// first blink starts without the hold; later holds last waitForBase frames.
				m_sWaitCounter			= waitForBase;
				m_eFlow					= eFLOW.WAIT;
			}
		}else{
			m_eFlow			= eFLOW.STOP;
		}
		if( m_eFlow == eFLOW.BASE2BLINK )
		{
			float colorSign = 1.0f;
			int colorSum = 0;
			// Mathf.Sign returns 1 for zero, so a channel equal in both colors steps up, is
			// clamped back to the target and counts as done at once.
			colorSign = Mathf.Sign( color_blink.r - color_base.r );
			m_ColorNow.r		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.r > color_blink.r )
				{
					m_ColorNow.r	= color_blink.r;
					// colorSum counts channels at their target this frame; one already there
					// overshoots and clamps again, so it keeps counting. With blinkSpeed 0.3, base
					// r 1 and blink r 0.5, r goes to 0.7, then is clamped to 0.5 on the second
					// frame.
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.r < color_blink.r )
				{
					m_ColorNow.r	= color_blink.r;
					colorSum		+= 1;
				}
			}

			colorSign = Mathf.Sign( color_blink.g - color_base.g );
			m_ColorNow.g		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.g > color_blink.g )
				{
					m_ColorNow.g	= color_blink.g;
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.g < color_blink.g )
				{
					m_ColorNow.g	= color_blink.g;
					colorSum		+= 1;
				}
			}

			colorSign = Mathf.Sign( color_blink.b - color_base.b );
			m_ColorNow.b		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.b > color_blink.b )
				{
					m_ColorNow.b	= color_blink.b;
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.b < color_blink.b )
				{
					m_ColorNow.b	= color_blink.b;
					colorSum		+= 1;
				}
			}
			if( colorSum >= 3 )
			{
				m_eFlow		= eFLOW.BLINK2BASE;
			}

		}else if( m_eFlow == eFLOW.BLINK2BASE ){

			float colorSign = 1.0f;
			int colorSum = 0;
			colorSign = Mathf.Sign( color_base.r - color_blink.r );
			m_ColorNow.r		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.r > color_base.r )
				{
					m_ColorNow.r	= color_base.r;
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.r < color_base.r )
				{
					m_ColorNow.r	= color_base.r;
					colorSum		+= 1;
				}
			}
			colorSign = Mathf.Sign( color_base.g - color_blink.g );
			m_ColorNow.g		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.g > color_base.g )
				{
					m_ColorNow.g	= color_base.g;
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.g < color_base.g )
				{
					m_ColorNow.g	= color_base.g;
					colorSum		+= 1;
				}
			}
			colorSign = Mathf.Sign( color_base.b - color_blink.b );
			m_ColorNow.b		+= colorSign * blinkSpeed;
			if( colorSign > 0 )
			{
				if( m_ColorNow.b > color_base.b )
				{
					m_ColorNow.b	= color_base.b;
					colorSum		+= 1;
				}
			}else{
				if( m_ColorNow.b < color_base.b )
				{
					m_ColorNow.b	= color_base.b;
					colorSum		+= 1;
				}
			}
			if( colorSum >= 3 )
			{
				m_eFlow		= eFLOW.WAIT;
			}

		}else if( m_eFlow == eFLOW.WAIT ){

			// Resetting to base here also makes BASE2BLINK start from color_base.
			m_ColorNow	= color_base;
			m_sWaitCounter ++;
			if( m_sWaitCounter >= waitForBase )
			{
				m_sWaitCounter = 0;
				m_eFlow = eFLOW.BASE2BLINK;
			}
		}else if( m_eFlow == eFLOW.STOP ){
			m_ColorNow	= color_base;
		}
		//	Color設定
		obj.color	= m_ColorNow;
	}
	#endregion
}
