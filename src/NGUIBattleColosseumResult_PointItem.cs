/*
 * Drives a UILabel showing a point value: StartRoll makes Update write a cycling placeholder
 * number every frame, and SetValue stops that and writes the final value. Both paths build the
 * text from a sign prefix plus a number formatted with a code picked from the serialized Format
 * settings. The label comes from the same GameObject and is cached on first use.
 */
using UnityEngine;

public class NGUIBattleColosseumResult_PointItem : MonoBehaviour
{
	[SerializeField]
	private Format RollFormat;
	[SerializeField]
	private Format NumFormat = Format.Number;
	[SerializeField]
	private bool IsEnableSign;
	[SerializeField]
	private int RollDigit = 1;
	
	private int m_Value;
	private int m_NumRollCount;
	private int m_DigitMaxForRoll = 10;
	private UILabel m_Label;
	private bool m_IsRolling;
	private string m_Sign = string.Empty;
	
	private string m_RollFormat = string.Empty;
	private string m_Format = string.Empty;

	private enum Format
	{
		Digit2	= 0,
		Digit5	= 1,
		Number	= 2,
		Digital = 3,
	}

	public UILabel label{
		get{
			if( m_Label == null ){
				m_Label = gameObject.GetComponent<UILabel>();
			}
			return m_Label;
		}
	}

	public Color color{
		set{
			if( label ){
				label.color = value;
			}
		}
	}

	/// <summary>
	/// The sign is read from m_Value, so it reflects the last SetValue. Minus mode forces "-" and
	/// also turns IsEnableSign on for later SetValue calls.
	/// </summary>
	public void StartRoll( bool _minusMode = false )
	{
		m_IsRolling = true;			//ロール

		if( _minusMode ){
			m_Sign = "-";
			IsEnableSign = true;
		}else{
			m_Sign = GetSign();								//サインをセット
		}
		m_DigitMaxForRoll = GetDigitMax();					//ダイジットの最大をセット
		m_RollFormat = GetParseCode( RollFormat );
	}

	public void SetValue( int _val )
	{
		m_Value = _val;											//ポイントをセット
		m_IsRolling = false;									//ストップ
		m_Format = GetParseCode( NumFormat );					//フォーマットをセット
		m_Sign = GetSign();
		label.text = m_Sign + _val.ToString( m_Format );
	}

	void Update()
	{
		if( m_IsRolling && label != null ){
			label.text = m_Sign + GetRollCount().ToString( m_RollFormat );
		}
	}

	int GetRollCount()
	{
		// With RollDigit 2, the counter goes 111111, 222222 … 999999, giving 11, 22 … 99 after %
		// 100. It then wraps to 0, so the label cycles through ten values.
		m_NumRollCount += 111111;								//ロール中は、大量に足す
		if( 999999 < m_NumRollCount ){							//好きに使ってくれていいが、無制限にインクリメントさせない
			m_NumRollCount = 0;
		}
		return ( m_NumRollCount % m_DigitMaxForRoll );
	}

	string GetSign()
	{
		if( IsEnableSign ){
			// Negative values get no prefix because ToString already writes the minus.
			if( 0 < m_Value ){
				return "+";
			}else if( m_Value == 0 ){
				return "±";
			}else{
				return string.Empty;
			}
		}else{
			return string.Empty;
		}
	}

	string GetParseCode( Format _f )
	{
		var code = string.Empty;
		switch( _f ){
		case Format.Digit2:
			code = "D2";
			break;
		case Format.Digit5:
			code = "D5";
			break;
		case Format.Digital:
			code = "D";
			break;

		case Format.Number:
			code = "N0";
			break;
		}
		return code;
	}

	int GetDigitMax()
	{
		switch( RollFormat ){
		case Format.Digit2:
			RollDigit = 2;
			break;
		case Format.Digit5:
			RollDigit = 5;
			break;
		case Format.Digital:
			break;

		case Format.Number:
			break;
		}
		return (int)Mathf.Pow( 10f, (float)RollDigit );
	}
}
