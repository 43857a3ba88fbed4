/*
 * Makes a sprite blink by fading its RGB from animColor up to white and back again by animSpeed
 * per frame. Start applies animColor once, and Update then alternates between two phases, counting
 * frames on the way up so that the fade back runs for the same number of frames.
 */
using UnityEngine;

public class GUIMonsterComposition_ButtonBlink : MonoBehaviour 
{
	public enum eFLOW
	{
		TO_WHITE,
		FROM_WHITE,
	}
	
	public Color	animColor = new Color(1.0f, 0, 0, 1.0f);
	public float	animSpeed = 0.1f;
	
	int				m_sTime;
	eFLOW			m_eFlow;
	
	// Use this for initialization
	void Start () {
	    exSprite button = transform.GetComponent<exSprite>();
		
		if(button)
		{
			button.color = animColor;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	    exSprite a_button = transform.GetComponent<exSprite>();
		
		if(a_button)
		{
			Color		buttonColor = a_button.color;
			
			if(m_eFlow == eFLOW.TO_WHITE)
			{
				buttonColor.r += animSpeed;
				buttonColor.r = Mathf.Min(1.0f, buttonColor.r);
				buttonColor.g += animSpeed;
				buttonColor.g = Mathf.Min(1.0f, buttonColor.g);
				buttonColor.b += animSpeed;
				buttonColor.b = Mathf.Min(1.0f, buttonColor.b);
				
				if(buttonColor.r >= 1.0f && buttonColor.g >= 1.0f && buttonColor.b >= 1.0f)
				{
					m_eFlow = eFLOW.FROM_WHITE;
				}
					
				m_sTime++;
			}
			else if(m_eFlow == eFLOW.FROM_WHITE)
			{
				buttonColor.r -= animSpeed;
				buttonColor.r = Mathf.Max(animColor.r, buttonColor.r);
				buttonColor.g -= animSpeed;
				buttonColor.g = Mathf.Max(animColor.g, buttonColor.g);
				buttonColor.b -= animSpeed;
				buttonColor.b = Mathf.Max(animColor.b, buttonColor.b);
				m_sTime--;
				
				// The phase ends on the counter, not on the colour: with animColor red and
				// animSpeed 0.1, green and blue take about ten frames each way.
				if(m_sTime <= 0)
				{
					m_sTime = 0;
					m_eFlow = eFLOW.TO_WHITE;
				}
			}
			
			a_button.color = buttonColor;
		}
	}
}
