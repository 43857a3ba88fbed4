/*
 * On the first LateUpdate that finds a TextMesh, rewrites its text once with line breaks inserted,
 * then sets a flag that stops further passes. The width counter adds 2 for characters that take
 * two or more UTF-8 bytes and 1.5 for the rest, and input stops after mMaxCharacter characters.
 */
using UnityEngine;

public class TortadorAutoLineFeed : MonoBehaviour
{
	public int sCheckLine = 20;
	public int mMaxCharacter = 50;
	
	bool m_bDoOnce;
	
	// *********************************************************
	public void Awake()
	{
		// 한번만 처리함.
		m_bDoOnce = false;
	}
	
	// *********************************************************
	public void LateUpdate()
	{
		if(m_bDoOnce)	return;
		
		TextMesh pTM = gameObject.transform.GetComponent<TextMesh>();
		if(pTM != null)
		{
			string strIn = pTM.text;
			string strOut = string.Empty;
			AutoLineFeed(strIn, out strOut, sCheckLine);
			
			pTM.text = strOut;
			
			m_bDoOnce = true;
			Debug.Log("AUTO LINE FEED : ONCE!!!");
		}
	}
	
	public void AutoLineFeed(string pIn, out string pOut, int sCHECKLINE)
	{
		float 	fCalculator	=  0;
		string 	strTempLine = string.Empty;
		
		for(int i=0; i<pIn.Length; ++i)
		{
			if(i >= mMaxCharacter)
			{
				Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}
			
			if( pIn[i] == '\n')
			{
				fCalculator = 0;
			}
			else
			{
				// With sCHECKLINE 20 the limit is 40: after 27 ASCII characters the counter is
				// 40.5, so a break goes before the 28th; with wider characters the counter reaches
				// 40 after 20, so the break goes before the 21st.
				if(fCalculator >= sCHECKLINE*2)
				{
					fCalculator = 0;
					strTempLine += "\n";
				}
				
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
				string strTest = string.Empty + pIn[i];
				if(enc.GetByteCount(strTest) >= 2)
				{
					fCalculator += 2f;
				}
				else
				{
					fCalculator += 1.5f;
				}
				
				strTempLine += pIn[i];
			}
		}
		
		pOut = strTempLine;
	}
}
