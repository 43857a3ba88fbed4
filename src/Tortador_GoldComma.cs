using UnityEngine;

public class Tortador_GoldComma : MonoBehaviour {
	
	private GameStringsFont m_pFont;
	public bool bUseCross;
	
	// *********************************************************
	public void Awake()
	{
		m_pFont = transform.GetComponent<GameStringsFont>();
	}
	
	void Start () {
	}

	// *********************************************************
	public void LateUpdate()
	{
		if(m_pFont == null)	
			return;
		
		if(!bUseCross)
		{
			// 제일 처음 걸리면 예외처리 한 후에 Invalid 아니면, 한번 처리.
			// 처리 결과를 다시 들어오지 않게 패턴에서 언급하지 않게..ㅠ
			string strTemp = m_pFont.text; 
			for(int i=0; i<strTemp.Length; ++i)
			{
				// Text that already has a separator was formatted earlier, so returning here stops
				// it from being formatted again each frame.
				if(strTemp[i] == ',' || strTemp[i] == '、')
					return;
			}
			
			int nActual = -1;
			if(int.TryParse(strTemp, out nActual))
			{
				// "n0" uses the current culture, so 1234567 may become "1,234,567"; a separator
				// from another culture would not be caught by the check above.
				m_pFont.text = nActual.ToString("n0");
			}
		}
		else
		{
			string strText = string.Empty;
			string strTemp = m_pFont.text;  // 제일 처음 걸리면 예외처리 한 후에 Invalid 아니면, 한번 처리.
			for(int i=0; i<strTemp.Length; ++i)
			{ 
				// In cross mode every 'x' is removed before parsing, and one is put back in front
				// afterwards, so "x1500" becomes "x1,500".
				if(strTemp[i] != 'x') strText += strTemp[i];  
			}
			
			for(int i=0; i<strText.Length; ++i)
			{
				if(strText[i] == ',' || strText[i] == '、')
					return;
			}
			
			int nActual = -1;
			if(int.TryParse(strText, out nActual))
			{
				m_pFont.text = 'x' + nActual.ToString("n0");
			}
		}
	}
}
