/*
 * Wraps a string by width: each character whose UTF-8 form takes two or more bytes adds 2, others
 * add 1.5, and only the first 50 characters are kept.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	//########################
	//--文字列自動改行
	//########################
	public string AutoLineFeed( string pIn, int sCHECKLINE )
	{
		float mSUM;
		string pOut;
		int mCount;

		mSUM = 0;
		pOut = "";
		for( int mLoop = 0; mLoop < pIn.Length; mLoop++ )
		{
			if( mLoop >= 50 )
			{
				Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
				break;
			}
			if( pIn[mLoop] == '\n' )
			{
				mSUM = 0;
				continue;
			}
			
			// With sCHECKLINE 3 the limit is 6, so after four ASCII characters (4 × 1.5) a break
			// goes before the fifth.
			if( mSUM >= (sCHECKLINE*2) )
			{
				mSUM = 0;
				pOut = pOut + "\n";
			}

			System.Text.Encoding euc = System.Text.Encoding.GetEncoding("utf-8");
			string MSTR = "" + pIn[mLoop];
			mCount = euc.GetByteCount(MSTR);
			if( mCount >= 2 )
				mSUM += 2;
			else
				mSUM += 1.5f;

			pOut = pOut + pIn[mLoop];
		}
		
		return pOut;
	}
}
