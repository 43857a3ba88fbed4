/*
 * Each frame, this cycles the top and bottom colour of an exSpriteFont on the same object. It
 * holds the base colour for waitForBase frames, then steps each RGB channel toward the blink
 * colour by blinkSpeed per frame, then steps back to base and waits again. Clearing IsPlay stops
 * the cycle and shows the base colour.
 */
using UnityEngine;

public class GUIStringFont_Blink : MonoBehaviour 
{
	private enum eFLOW
	{
		BASE2BLINK	= 0,
		BLINK2BASE	= 1,
		WAIT		= 2,
		STOP		= 3
	};

	public Color	color_base	= Color.white;
	public Color	color_blink	= Color.white;
	
	public float	blinkSpeed = 10;
	public int		waitForBase = 100;
	public bool		IsPlay = true;
	
	
	/// <summary>
	/// Starting in STOP means the first Update with IsPlay set goes through the restart branch
	/// below.
	/// </summary>
	private eFLOW	m_eFlow = eFLOW.STOP;
	private Color	m_ColorNow;
	private int		m_sWaitCounter;
	
	public void Awake()
	{
		m_sWaitCounter		= waitForBase;
		color_base.a		= 255;
		color_blink.a		= 255;
	}
	
	// Update is called once per frame
	public void Update () 
	{
        // If the component is missing, the method logs and returns, so the flow state does not
        // advance.
        exSpriteFont sFont = (transform.GetComponent<exSpriteFont>() as exSpriteFont);
		if( sFont == null )
		{
			Debug.Log( "FONT BLINK :: SpriteFont is NULL!!!" );
			return;
		}
		
		if( IsPlay )
		{
			if( m_eFlow == eFLOW.STOP )
			{
				// The counter is preset to waitForBase, so the WAIT branch below reaches the limit
				// on this same frame and the blink begins at once.
				m_sWaitCounter	= waitForBase;
				m_eFlow			= eFLOW.WAIT;
			}
		}
		else
			m_eFlow = eFLOW.STOP;
		
		if( m_eFlow == eFLOW.BASE2BLINK )
		{
			// Mathf.Sign(0) returns 1, so a channel that is equal in both colours rises and is
			// clamped to its target on the first step.
			float sSign = 1.0f;
			int sEnd=0;
			
			sSign = Mathf.Sign( color_blink.r - color_base.r );
			m_ColorNow.r += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.r > color_blink.r )
			{
				m_ColorNow.r = color_blink.r;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.r < color_blink.r )
			{
				m_ColorNow.r = color_blink.r;
				sEnd++;
			}
			
			sSign	= Mathf.Sign( color_blink.g - color_base.g );
			m_ColorNow.g += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.g > color_blink.g )
			{
				m_ColorNow.g = color_blink.g;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.g < color_blink.g )
			{
				m_ColorNow.g = color_blink.g;
				sEnd++;
			}
			
			sSign	= Mathf.Sign( color_blink.b - color_base.b );
			m_ColorNow.b += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.b > color_blink.b )
			{
				m_ColorNow.b = color_blink.b;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.b < color_blink.b )
			{
				m_ColorNow.b = color_blink.b;
				sEnd++;
			}
			
			// All three channels must reach their target. For example, r going from 1 to 0 with
			// blinkSpeed 0.25 clamps on the fourth frame.
			if( sEnd >= 3 )
				m_eFlow	= eFLOW.BLINK2BASE;
		}
		else if( m_eFlow == eFLOW.BLINK2BASE )
		{
			float sSign = 1.0f;
			int sEnd=0;
			
			sSign = Mathf.Sign( color_base.r - color_blink.r );
			m_ColorNow.r += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.r > color_base.r )
			{
				m_ColorNow.r = color_base.r;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.r < color_base.r )
			{
				m_ColorNow.r = color_base.r;
				sEnd++;
			}
			
			sSign	= Mathf.Sign( color_base.g - color_blink.g );
			m_ColorNow.g += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.g > color_base.g )
			{
				m_ColorNow.g = color_base.g;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.g < color_base.g )
			{
				m_ColorNow.g = color_base.g;
				sEnd++;
			}
			
			sSign	= Mathf.Sign( color_base.b - color_blink.b );
			m_ColorNow.b += sSign * blinkSpeed;
			
			if( sSign > 0 && m_ColorNow.b > color_base.b )
			{
				m_ColorNow.b = color_base.b;
				sEnd++;
			}
			else if( sSign < 0 && m_ColorNow.b < color_base.b )
			{
				m_ColorNow.b = color_base.b;
				sEnd++;
			}
			
			if( sEnd >= 3 )
			{
				// Resetting to zero makes the base colour hold for a full waitForBase frames.
				m_sWaitCounter	= 0;
				m_eFlow	= eFLOW.WAIT;
			}
		}
		else if( m_eFlow == eFLOW.WAIT )
		{
			m_ColorNow	= color_base;
			m_sWaitCounter++;
			if( m_sWaitCounter >= waitForBase )
				m_eFlow	= eFLOW.BASE2BLINK;
		}
		else if( m_eFlow == eFLOW.STOP )
		{
			m_ColorNow	= color_base;
		}
		
		// Both gradient ends get the same colour, so the text is shown in one flat colour.
		sFont.topColor = m_ColorNow;
		sFont.botColor = m_ColorNow;
	}
}
