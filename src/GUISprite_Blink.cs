/*
 * Cycles the color of the exSprite on the same object, one step per frame. After a wait of
 * waitForBase frames in color_base, each of red, green and blue moves by blinkSpeed toward
 * color_blink, then back toward color_base, and then the wait starts again. Clearing IsPlay holds
 * the sprite in color_base until it is set again. The alpha blinkers copy their IsPlay from this
 * component when it is their BlinkLinker.
 */
using UnityEngine;
using JsonFx.Json;


public class GUISprite_Blink : MonoBehaviour
{
	private enum eFLOW{ BASE2BLINK, BLINK2BASE, WAIT, STOP }
	private Color m_ColorNow;
	private eFLOW m_eFlow = eFLOW.STOP;
	private int m_sWaitCounter;
	

	public Color	color_base = Color.white;
	public Color	color_blink = Color.white;
	/// <summary>
	/// Added to each channel once per frame, not scaled by frame time.
	/// </summary>
	public float	blinkSpeed = 10.0f;
	public int		waitForBase = 100;
	public bool		IsPlay = true;
	/// <summary>
	/// Initializes the <see cref="GUISprite_Blink"/> class.
	/// </summary>
	public void Awake(){
		m_sWaitCounter = waitForBase;
		color_base.a = 255;
		color_blink.a = 255;
	}

	public void Update(){

		exSprite sp_font = GetComponent<exSprite>();

		if( sp_font == null ){
			Debug.Log( "SPRITE BLINK :: SpriteFont is NULL!!!" );
			return;
		}

		//Processing
		if( IsPlay ){
			if( m_eFlow == eFLOW.STOP ){	//처음으로 초기화
				// The wait counter starts full on leaving STOP, so the first blink starts at once;
				// it is reset at the end of each wait.
				m_sWaitCounter = waitForBase;
				m_eFlow = eFLOW.WAIT;		//대기하면서 대기전 외곽선 컬러 표시
			}
		}
		else{
			m_eFlow = eFLOW.STOP;
		}
		
		if( m_eFlow == eFLOW.BASE2BLINK ){		//대기상태에서 점멸 단계로
			float ts;
			int check_val = 0;
			ts=1;
			// Mathf.Sign gives 1 for zero, so a channel whose base and blink values match still
			// steps up, passes its target and clamps at once.
			ts = Mathf.Sign( color_blink.r- color_base.r );
			{
				m_ColorNow.r += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.r > color_blink.r )
					{
						m_ColorNow.r = color_blink.r;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.r < color_blink.r )
					{
						m_ColorNow.r = color_blink.r;
						check_val += 1;
					}
				}
			}
			ts=1;
			ts = Mathf.Sign( color_blink.g- color_base.g );
			{
				m_ColorNow.g += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.g > color_blink.g )
					{
						m_ColorNow.g = color_blink.g;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.g < color_blink.g )
					{
						m_ColorNow.g = color_blink.g;
						check_val += 1;
					}
				}
			}
			ts=1;
			ts = Mathf.Sign( color_blink.b- color_base.b );
			{
				m_ColorNow.b += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.b > color_blink.b )
					{
						m_ColorNow.b = color_blink.b;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.b < color_blink.b )
					{
						m_ColorNow.b = color_blink.b;
						check_val += 1;
					}
				}
			}
			// A channel counts only on a frame it passes its target; a channel already clamped
			// passes it again on the next step, so 3 means all three have arrived. Example: r
			// going from 1 to 0 at speed 0.3 reads 0.7, 0.4, 0.1, then clamps to 0 on the fourth
			// frame.
			if( check_val >= 3 ){
				m_eFlow = eFLOW.BLINK2BASE;
			}
		}
		else if( m_eFlow == eFLOW.BLINK2BASE ){	//점멸 단계에서 다시 기본으로
			float ts;
			int check_val = 0;
			ts=1;
			ts = Mathf.Sign(color_base.r-color_blink.r);
			{
				m_ColorNow.r += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.r > color_base.r )
					{
						m_ColorNow.r = color_base.r;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.r < color_base.r )
					{
						m_ColorNow.r = color_base.r;
						check_val += 1;
					}
				}
			}
			
			ts=1;
			ts = Mathf.Sign(color_base.g-color_blink.g);
			{
				m_ColorNow.g += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.g > color_base.g )
					{
						m_ColorNow.g = color_base.g;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.g < color_base.g )
					{
						m_ColorNow.g = color_base.g;
						check_val += 1;
					}
				}
			}
			
			ts=1;
			ts = Mathf.Sign(color_base.b-color_blink.b);
			{
				m_ColorNow.b += ts * blinkSpeed;
				if( ts > 0 )
				{
					if( m_ColorNow.b > color_base.b )
					{
						m_ColorNow.b = color_base.b;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.b < color_base.b )
					{
						m_ColorNow.b = color_base.b;
						check_val += 1;
					}
				}
			}
			if( check_val >= 3 ){
				m_eFlow = eFLOW.WAIT;
			}
		}
		else if( m_eFlow == eFLOW.WAIT ){		//특정 시간동안 대기
			m_ColorNow = color_base;
			m_sWaitCounter++;
			// Leaving STOP sets the counter to waitForBase, so the first wait lasts one frame;
			// later waits start at 0 and last waitForBase frames.
			if( m_sWaitCounter >= waitForBase ){
				m_sWaitCounter = 0;
				m_eFlow = eFLOW.BASE2BLINK;
			}
		}
		else if( m_eFlow == eFLOW.STOP ){		//셧다운
			m_ColorNow = color_base;
		}
		
		// Written every frame, so in STOP the sprite is held at color_base.
		sp_font.color = m_ColorNow;
	}
	
}
