using UnityEngine;
using JsonFx.Json;

/// <summary>
/// ローカルのベースデータ.
/// </summary>
public class LocalBaseData
{
	/// <summary>
	/// IDトラッキング連番.
	/// </summary>
	protected static int s_nUniqueId = 10000;

	/// <summary>
	/// IDトラッキング連番の取得.
	/// </summary>
	/// <returns>IDトラッキング連番.</returns>
	public static int GetCurUniqueId()
	{
		return s_nUniqueId;
	}

	/// <summary>
	/// IDトラッキング連番の設定.
	/// </summary>
	/// <param name="val">IDトラッキング連番.</param>
	public static void SetCurUniqueId(int val)
	{
		s_nUniqueId = val;
	}

	/// <summary>
	/// ID.
	/// </summary>
	public int m_nId;

	/// <summary>
	/// 区切り文字列.
	/// </summary>
	protected string m_cSepVal = SaveDataMgr.s_cSepVal;
	
	/// <summary>
	/// カレント.
	/// </summary>
	protected int m_nCurVal;

	/// <summary>
	/// データ文字列.
	/// </summary>
	protected string m_oStrData;

	/// <summary>
	/// 値配列.
	/// </summary>
	protected string[] m_oaStrValue;
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public LocalBaseData()
	{
		m_nId = s_nUniqueId++;
		ResetWork();
	}

	/// <summary>
	/// 区切り文字列の設定.
	/// </summary>
	/// <param name="sep">区切り文字列.</param>
	public void SetSepVal(string sep)
	{
		m_cSepVal = sep;
	}
	
	/// <summary>
	/// データ読み込み.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	/// <param name="strData">データ文字列.</param>
	public virtual bool LoadDataString(string strData)
	{
		return false;
	}

	/// <summary>
	/// データ出力.
	/// </summary>
	/// <returns>データ文字列.</returns>
	public virtual string GetDataString()
	{
		return string.Empty;
	}

	/// <summary>
	/// ワーク初期化.
	/// </summary>
	protected void ResetWork()
	{
		m_nCurVal = 0;
		m_oStrData = string.Empty;
		m_oaStrValue = new string[0];
	}

	/// <summary>
	/// 読み込みデータ文字列設定(カレント位置をリセットする).
	/// </summary>
	/// <param name="strData">データ文字列.</param>
	protected void SetStringData(string strData)
	{
		m_nCurVal = 0;
		// Split on a trailing separator leaves one final empty element, so with five values pushed
		// there are six entries, and reads must stop at the count that was written.
		m_oaStrValue = strData.Split(m_cSepVal.ToCharArray());
	}

	/// <summary>
	/// プッシュ.
	/// </summary>
	/// <param name="flag">フラグ.</param>
	protected void PushData(bool flag)
	{
		// Each value is followed by the separator, so the data string always ends in one; bools
		// are written as 1 or 0.
		m_oStrData += (flag ? 1 : 0) + m_cSepVal;
	}

	/// <summary>
	/// プッシュ.
	/// </summary>
	/// <param name="val">値.</param>
	protected void PushData(int val)
	{
		m_oStrData += val + m_cSepVal;
	}
	
	/// <summary>
	/// プッシュ.
	/// </summary>
	/// <param name="val">値.</param>
	protected void PushData(float val)
	{
		// The float is written with the current culture's format, so float.Parse can only read it
		// back under a matching culture.
		m_oStrData += val + m_cSepVal;
	}

	/// <summary>
	/// プッシュ.
	/// </summary>
	/// <param name="str">文字列.</param>
	protected void PushData(string str)
	{
		// Null is written as an empty field, so it comes back as an empty string, not null.
		if (str != null)
		{
			m_oStrData += str + m_cSepVal;
		}
		else
		{
			m_oStrData += string.Empty + m_cSepVal;
		}
	}

	/// <summary>
	/// 整数配列プッシュ.
	/// </summary>
	/// <param name="aVal">値配列.</param>
	protected void PushData(int[] aVal)
	{
		// Arrays are written with their length first, and null is written as length 0, so it reads
		// back as an empty array, not null.
		if (aVal != null)
		{
			PushData(aVal.Length);
			for (int i = 0; i < aVal.Length; i++)
			{
				PushData(aVal[i]);
			}
		}
		else
		{
			PushData(0);
		}
	}

	/// <summary>
	/// 整数配列2次元プッシュ.
	/// </summary>
	/// <param name="aaVal">値配列.</param>
	protected void PushData(int[][] aaVal)
	{
		if (aaVal != null)
		{
			PushData(aaVal.Length);
			for (int i = 0; i < aaVal.Length; i++)
			{
				PushData(aaVal[i]);
			}
		}
		else
		{
			PushData(0);
		}
	}
	
	/// <summary>
	/// 文字配列プッシュ.
	/// </summary>
	/// <param name="aStr">文字列配列.</param>
	protected void PushData(string[] aStr)
	{
		if (aStr != null)
		{
			PushData(aStr.Length);
			for (int i = 0; i < aStr.Length; i++)
			{
				PushData(aStr[i]);
			}
		}
		else
		{
			PushData(0);
		}
	}

	/// <summary>
	/// ポップ.
	/// </summary>
	/// <returns>値.</returns>
	protected bool PopBool()
	{
		// Each pop moves the cursor forward by one; reading past the data throws IndexOutOfRange,
		// and text that is not a number throws FormatException.
		string strVal = m_oaStrValue[m_nCurVal++];
		int nVal = int.Parse(strVal);
		return((nVal == 0) ? false : true);
	}

	/// <summary>
	/// ポップ.
	/// </summary>
	/// <returns>値.</returns>
	protected int PopInt()
	{
		string strVal = m_oaStrValue[m_nCurVal++];
		return int.Parse(strVal);
	}

	/// <summary>
	/// ポップ.
	/// </summary>
	/// <returns>値.</returns>
	protected float PopFloat()
	{
		string strVal = m_oaStrValue[m_nCurVal++];
		return float.Parse(strVal);
	}

	/// <summary>
	/// ポップ.
	/// </summary>
	/// <returns>値.</returns>
	protected string PopString()
	{
		return m_oaStrValue[m_nCurVal++];
	}

	/// <summary>
	/// 整数配列ポップ.
	/// </summary>
	/// <returns>整数配列.</returns>
	protected int[] PopIntArray()
	{
		int nSize = PopInt();
		int[] aVal = new int[nSize];
		for (int i = 0; i < nSize; i++)
		{
			aVal[i] = PopInt();
		}
		return aVal;
	}

	/// <summary>
	/// 整数2次元配列ポップ.
	/// </summary>
	/// <returns>整数配列.</returns>
	protected int[][] PopIntArray2D()
	{
		int nSize = PopInt();
		int[][] aaVal = new int[nSize][];
		for (int i = 0; i < nSize; i++)
		{
			aaVal[i] = PopIntArray();
		}
		return aaVal;
	}

	/// <summary>
	/// 文字列配列ポップ.
	/// </summary>
	/// <returns>文字列配列.</returns>
	protected string[] PopStringArray()
	{
		int nSize = PopInt();
		string[] aStr = new string[nSize];
		for (int i = 0; i < nSize; i++)
		{
			aStr[i] = PopString();
		}
		return aStr;
	}
}
