/*
 * Shows a countdown on a GameStringsFont and runs a callback when time is up. SetCountTimer arms
 * it. Update then subtracts frame time and displays the whole seconds left. Once the time drops
 * below zero, Update hides the number and invokes the callback a single time.
 */
using UnityEngine;

/// <summary>
/// ゲームバトル2用 カウントタイマー
/// </summary>
public class gb2CountTimer : MonoBehaviour
{
	[SerializeField] private GameStringsFont m_CountinueCountFont;	// コンティニューカウント
	
	
	private float m_CountinueCountTimer;
	private System.Action m_TimeOverCallback;
	private bool m_TimeEnable;
	
	public gb2CountTimer()
	{

	}

	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
	}
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void		Start()
	{
		m_CountinueCountFont.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void		Update()
	{
		if(m_TimeEnable == true)
		{
			if(m_CountinueCountTimer >= 0.0f)
			{
				m_CountinueCountFont.gameObject.SetActive(true);
				
				m_CountinueCountTimer -= Time.deltaTime;
				// The cast truncates toward zero, so 9.98 shows as 9 and the final second shows 0.
				int DispTimer = (int)m_CountinueCountTimer;
				m_CountinueCountFont.text = "" + DispTimer;
			}
			else
			{
				m_CountinueCountFont.gameObject.SetActive(false);
				
				m_CountinueCountTimer = 0.0f;
				
				// 終了
				if(m_TimeOverCallback != null)
				{
					m_TimeOverCallback();
					m_TimeOverCallback = null;
				}
			}
		}
	}
	
	/// <summary>
	/// カウントダウンをセットする
	/// </summary>
	public void	SetCountTimer (float Timer, System.Action TimeOverCallback)
	{
		m_CountinueCountTimer 	= Timer;
		m_TimeOverCallback 		= TimeOverCallback;
		
		// A zero or negative Timer stores the callback but leaves the countdown off, so Update
		// never calls it.
		if(Timer > 0.0f)
		{
			m_TimeEnable = true;
		}
		else
		{
			m_TimeEnable = false;
		}
	}
}
