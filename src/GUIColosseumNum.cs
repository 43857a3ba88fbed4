/*
 * Base class for a colosseum point number display. It holds the value m_Num and a colour type. In
 * this class the SetNum overloads only store those two, and the protected helpers turn them into
 * colours and text. GetColor picks main and sub colours from the colour type and the sign, while
 * UpdateColor and UpdateText apply them to an exSpriteFont or a GameStringsFont. Count-up rolling
 * is handed to a GUIColosseumNumRoll on the same GameObject when one exists.
 */
using UnityEngine;

public class GUIColosseumNum : MonoBehaviour
{
	[SerializeField]
	protected GameStringsFont	gsfNum;									//	数値
	[SerializeField]
	protected GameStringsFont	gsfText;								//	数値の単位
	protected exSpriteFont		m_esfNum;								//	数値
	protected exSpriteFont		m_esfText;								//	数値の単位
	[SerializeField]
	protected bool				isColoredPointNum;						//	数値の色が付くか
	[SerializeField]
	protected bool				isColoredPointText;						//	数値の単位の色が付くか
	[SerializeField]
	protected bool				isSigned;								//	正負符号を表示するか
	[SerializeField]
	protected GUIColosseumNum.COLOR_TYPE
								colorType;								//	表示する色のタイプ
	protected int 				m_Num;									//	表示する数値
	private GUIColosseumNumRoll	m_NumRoll;

	protected enum CATEGOTY_TYPE: int	//	カテゴリータイプ
	{
		MAIN                    = 0,	//	数値部分
		SUB						= 1		//	単位部分
	};
	
	public enum COLOR_TYPE: int			//	色タイプ
	{
		NONE					= 0,	//	色指定しない
		PLUS					= 1,	//	ポイント獲得時色あり
		MINUS					= 2,	//	ポイント消費時色あり
		DEFAULT					= 3		//	ポイント獲得・消費なしの時色あり（指定なし解除で白色）
	}

	//	色情報
	private static Color m_PlusMainColor = new Color(1.0f, 1.0f, 0.0f);
	private static Color m_PlusSubColor = new Color(1.0f, 0.5f, 0.0f);
	private static Color m_MinusMainColor = new Color(1.0f, 1.0f, 1.0f);
	private static Color m_MinusSubColor = new Color(0.0f, 0.5f, 1.0f);
	private static Color m_PointDefaultColor = new Color(1.0f, 1.0f, 1.0f);

	//オブジェクト
	protected exSpriteFont EsfNum		{ get
		{
			// These lazy getters fetch on first use, so access before Awake still finds the
			// components.
			if (m_esfNum == null) m_esfNum = gsfNum.gameObject.GetComponent<exSpriteFont>();
			return m_esfNum;
		}}
	protected exSpriteFont EsfText		{ get
		{
			if (m_esfText == null) m_esfText = gsfText.gameObject.GetComponent<exSpriteFont>();
			return m_esfText;
		}}
	private GUIColosseumNumRoll NumRoll	{ get
		{
			if (m_NumRoll == null) m_NumRoll = gameObject.GetComponent<GUIColosseumNumRoll>();
			return m_NumRoll;
		}}

	//	この関数は一つのMonoBehaviorを使う限り一回のみコールされます
	protected virtual void Awake()
	{
		m_esfNum = gsfNum.gameObject.GetComponent<exSpriteFont>();
		m_esfText = gsfText.gameObject.GetComponent<exSpriteFont>();
		m_NumRoll = gameObject.GetComponent<GUIColosseumNumRoll>();
	}

	//	カウントアップ開始
	public virtual void StartRoll(bool _isMinus = false)
	{
		// Without a GUIColosseumNumRoll on this GameObject, rolling is a no-op.
		if (NumRoll != null) NumRoll.StartRoll(_isMinus);
	}

	//	カウントアップ停止
	public virtual void StopRoll()
	{
		if (NumRoll != null) NumRoll.StopRoll();
	}

	//	色を更新する
	protected void UpdateColor(exSpriteFont _esf, GameStringsFont _gsf, Color _main, Color _sub)
	{
		// An exSpriteFont gets main on top and sub at the bottom. A plain GameStringsFont only
		// takes the main colour.
		if (_esf)
		{
			_esf.topColor = _main;
			_esf.botColor = _sub;
		}
		else if (_gsf)
		{
			_gsf.color = _main;
		}
	}

	//	テキストを更新する
	protected void UpdateText(exSpriteFont _esf, GameStringsFont _gsf, string _str)
	{
		if (_gsf)
		{
			_gsf.text = _str;
		}
	}

	//	色指定タイプ別に色を取得
	protected Color GetColor(bool _flag, GUIColosseumNum.CATEGOTY_TYPE _cat, int _num = 0)
	{
		// A false flag or DEFAULT gives white. Otherwise a MINUS type or a negative value picks
		// the minus colours, so PLUS with −3 still shows minus colours, while NONE with 5 shows
		// plus colours.
		if (!_flag || colorType == GUIColosseumNum.COLOR_TYPE.DEFAULT) return m_PointDefaultColor;
		switch (_cat)
		{
			case CATEGOTY_TYPE.MAIN: return (colorType == GUIColosseumNum.COLOR_TYPE.MINUS || _num < 0) ? m_MinusMainColor : m_PlusMainColor;
			case CATEGOTY_TYPE.SUB:  return (colorType == GUIColosseumNum.COLOR_TYPE.MINUS || _num < 0) ? m_MinusSubColor : m_PlusSubColor;
		}
		return m_PointDefaultColor;
	}

	//	色タイプを指定して表示する【スクロールあり】
	public virtual void SetNum(int _before, int _after, bool _reverse = false)
	{
		m_Num = _after;
		// With before 100 and after 120, the type is PLUS, or MINUS when _reverse is true. Equal
		// values give DEFAULT.
		colorType = (_before == _after) ? GUIColosseumNum.COLOR_TYPE.DEFAULT
			: ((_before < _after) != _reverse) ? GUIColosseumNum.COLOR_TYPE.PLUS
			: GUIColosseumNum.COLOR_TYPE.MINUS;
	}

	//	色タイプを指定して表示する【スクロールなし】
	public virtual void SetNum(int _num, GUIColosseumNum.COLOR_TYPE _colorType)
	{
		m_Num = _num;
		colorType = _colorType;

	}

	//	標準で表示する【スクロールなし】
	public virtual void SetNum(int _num)
	{
		// The previous colorType is kept unchanged.
		m_Num = _num;
	}
}
