using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Fades both colours of the exSpriteFont between alpha_base and alpha_blink in a loop of wait,
/// ramp to blink, ramp back. RGB is always white.
/// </summary>
public class GUISpriteFont_BlinkAlpha : MonoBehaviour {

	private enum eFLOW{ BASE2BLINK, BLINK2BASE, WAIT, STOP }
	private Color m_ColorNow;
	private eFLOW m_eFlow = eFLOW.STOP;
	private int m_sWaitCounter;

	public GUISprite_Blink BlinkLinker;		// 제어 리모콘(컬러 제어할 스프라이트)

	public float			alpha_base = 1f;
	public float			alpha_blink = 1f;
	public float			blinkSpeed = 10.0f;
	public int				waitForBase = 100;
	public bool				IsPlay = true;
	

	/// <summary>
	/// Initializes the <see cref="GUISpriteFont_BlinkAlpha"/> class.
	/// </summary>
	public void Awake(){
		m_sWaitCounter = waitForBase;
	}

	public void Update(){

		exSpriteFont sp_font = GetComponent<exSpriteFont>();
		if( sp_font == null ){
			Debug.Log( "SPRITE BLINK :: SpriteFont is NULL!!!" );
			return;
		}

		//Processing
		ProcessLink();
		// ProcessLink runs first, so the linker's IsPlay takes effect in this same frame.
		if( IsPlay ){
			if( m_eFlow == eFLOW.STOP ){	//처음으로 초기화
				// The wait counter starts full on leaving STOP, so the first blink starts at once;
				// it is reset when each wait ends.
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
			ts = 1f;
			// Mathf.Sign returns 1 for zero, so equal alphas still step up and clamp on the next
			// frame.
			ts = Mathf.Sign( alpha_blink-alpha_base);
			{
				// Steps once per frame, not scaled by time. blinkSpeed must be above zero or the
				// ramp never ends. With base 1, blink 0 and speed 0.25, alpha goes 0.75, 0.5,
				// 0.25, 0, then clamps from -0.25 on the fifth frame.
				m_ColorNow.a += ts * blinkSpeed;
				if( ts > 0f )
				{
					if( m_ColorNow.a > alpha_blink )
					{
						m_ColorNow.a = alpha_blink;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.a < alpha_blink )
					{
						m_ColorNow.a = alpha_blink;
						check_val += 1;
					}
				}
			}



			if( check_val >= 1 ){
				m_eFlow = eFLOW.BLINK2BASE;
			}
		}
		else if( m_eFlow == eFLOW.BLINK2BASE ){	//점멸 단계에서 다시 기본으로
			float ts;
			int check_val = 0;
			ts = 1f;
			ts = Mathf.Sign(alpha_base-alpha_blink);
			{
				m_ColorNow.a += ts * blinkSpeed;
				if( ts > 0f )
				{
					if( m_ColorNow.a > alpha_base )
					{
						m_ColorNow.a = alpha_base;
						check_val += 1;
					}
				}
				else
				{
					if( m_ColorNow.a < alpha_base )
					{
						m_ColorNow.a = alpha_base;
						check_val += 1;
					}
				}
			}
			if( check_val >= 1 ){
				m_eFlow = eFLOW.WAIT;
			}
		}
		else if( m_eFlow == eFLOW.WAIT ){		//특정 시간동안 대기
			m_ColorNow = Color.white;
			m_ColorNow.a = alpha_base;
			m_sWaitCounter++;
			if( m_sWaitCounter >= waitForBase ){
				m_sWaitCounter = 0;
				m_eFlow = eFLOW.BASE2BLINK;
			}
		}
		else if( m_eFlow == eFLOW.STOP ){		//셧다운
			m_ColorNow = Color.white;
			m_ColorNow.a = alpha_base;
		}

		sp_font.botColor = m_ColorNow;
		sp_font.topColor = m_ColorNow;
	}

	//------------------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Processes the link.
	/// </summary>
	private void ProcessLink(){

		if( BlinkLinker == null ){			//제어 리모콘 연결 안되있으면 무시
			return;
		}

		// The exSpriteFont shows only while the linker is active; this object stays active, so that
		// its Update goes on and shows it again when the linker comes back.
		if( BlinkLinker.transform.gameObject.activeInHierarchy ){		//오브젝트 숨겨져 있으면 처리 안하는 첨부 적용
			GetComponent<exSpriteFont>().enabled = true;
		}
		else{
			GetComponent<exSpriteFont>().enabled = false;
		}

		IsPlay = BlinkLinker.IsPlay;	//리모컨 설정으로 운영 유무 설정
	}
}
