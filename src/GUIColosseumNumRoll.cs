using UnityEngine;

/// <summary>
/// Shows a rapidly changing placeholder number in gsfNum while rolling; Update rewrites the text
/// every frame between StartRoll and StopRoll.
/// </summary>
public class GUIColosseumNumRoll : MonoBehaviour
{
	/// <summary>
	/// 出力形式。
	/// </summary>
	/// <remarks>
	/// Digit2 : 2桁表示
	/// Digit5 : 5桁表示
	/// Number : 指定桁数
	/// Digital; 指定桁数
	/// </remarks>
	private enum Format
	{
		/// <summary>
		/// 2桁。
		/// </summary>
		Digit2,
		
		/// <summary>
		/// 5桁。
		/// </summary>
		Digit5,

		/// <summary>
		/// 指定桁数で小数点処理。
		/// </summary>
		Number,

		/// <summary>
		/// 指定桁数で小余り切捨て。
		/// </summary>
		Digital,
	};
	
	[SerializeField] private Format RollFormat;                       // 数値更新形式。
	[SerializeField] private int RollDigit = 1;                       // ROLLING時に使う桁数。
	[SerializeField] private bool IsEnableSign = false;               // 符号付加のオン・オフ。
	
	private int m_NumRollCount = 0;                                   // 数値生成用：カウンタ。
	private int m_DigitMaxForRoll = 10;                               // ROLLING時に使う桁数に変換した数値。
	private string m_Sign = string.Empty;                             // 表示用：符号。

	private string m_RollFormat = string.Empty;                       // 表示用：フォーマットコード。
	
	[SerializeField]
	private GameStringsFont gsfNum;
	
	/// <summary>
	/// 数値更新。
	/// </summary>
	private bool m_IsRolling = false;
	
	/// <summary>
	/// 数値更新処理　開始。
	/// </summary>
	public void StartRoll(bool _minusMode = false)
	{
		m_IsRolling = true;
		
		if(_minusMode)
		{
			m_Sign = "-";
		}
		else
		{
			m_Sign = (IsEnableSign ? "+" : string.Empty);
		}

		// Digit2 and Digit5 overwrite RollDigit with 2 or 5 here, so the inspector value only
		// matters for Number and Digital.
		m_DigitMaxForRoll = GetDigitMax();
		m_RollFormat = GetParseCode(RollFormat);
	}
	/// <summary>
	/// 数値更新処理　終了。
	/// </summary>
	public void StopRoll()
	{
		m_IsRolling = false;
	}
	/// <summary>
	/// 数値更新。
	/// </summary>
	/// <remarks>
	/// 現在情報を元に作成した数値表示に更新する。
	/// </remarks>
	void Update()
	{
		if(m_IsRolling && gsfNum != null)
		{
			// With sign enabled the text reads like "+07" for Digit2; minus mode always prefixes
			// "-" regardless of IsEnableSign.
			gsfNum.text = m_Sign + GetRollCount().ToString(m_RollFormat);
		}
	}

	
	
	/// <summary>
	/// 擬似乱数を生成。
	/// </summary>
	/// <returns>
	/// 乱数。
	/// </returns>
	int GetRollCount()
	{
		// Rolling用の数値更新。
		m_NumRollCount += 111111;
		// Steps of 111111 wrap after nine increments, so the counter cycles 111111, 222222 ...
		// 999999, 0 and the modulo yields repeating digits such as 11, 22 ... 99, 0 for Digit2.
		if(999999 < m_NumRollCount)
		{
			m_NumRollCount = 0;
		}
		
		// ローリング表現用乱数。
		return (m_NumRollCount % m_DigitMaxForRoll);
	}
	/// <summary>
	/// 出力形式から、変換コードを取得。
	/// </summary>
	/// <returns>
	/// 変換コード文字列。
	/// </returns>
	/// <param name='_f'>
	/// 出力形式。
	/// </param>
	string GetParseCode(Format _f)
	{
		string ret = string.Empty;

		switch(_f)
		{
		case Format.Digit2 :
			ret = "D2";
			break;
			
		case Format.Digit5 :
			ret = "D5";
			break;
			
		case Format.Digital :
			ret = "D";
			break;
			
		case Format.Number :
			ret = "N0";
			break;
		}

		return ret;
	}

	int GetDigitMax()
	{

		switch(RollFormat)
		{
		case Format.Digit2 :
			RollDigit = 2;
			break;
			
		case Format.Digit5 :
			RollDigit = 5;
			break;
			
		case Format.Digital :
			break;
			
		case Format.Number :
			break;
		}

		// RollDigit 2 gives 100, so rolled values stay within 0..99 and fit the D2 format.
		return (int)Mathf.Pow(10f, RollDigit);
	}
}
