/*
 * Colosseum battle-time display built on GUIColosseumNum. Awake and every SetNum overload first
 * run the base behaviour, then recolour and re-render the number through UpdatePoint. SetTime
 * instead writes a ready-made time string straight into m_esfNum.
 */
using UnityEngine;

// コロシアム用 バトルタイム表示部品
public class GUIColosseumBattleTime : GUIColosseumNum
{
	protected override void Awake()
	{
		base.Awake();
		UpdatePoint();
	}

	public override void SetNum(int _before, int _after, bool _reverse = false)
	{
		// The caller's _reverse is ignored, and false is always passed to the base.
		base.SetNum(_before, _after, false);
		UpdatePoint();
	}
	
	/// <summary>
	/// ポイント番号の設定
	/// </summary>
	public override void SetNum(int _point, COLOR_TYPE _colorType)
	{
		base.SetNum(_point, _colorType);
		
		UpdatePoint();
	}
	
	/// <summary>
	/// ポイント番号の設定
	/// </summary>
	public override void SetNum(int _point)
	{
		base.SetNum(_point);
		
		UpdatePoint();
	}

	/// <summary>
	/// バトルタイムの設定
	/// </summary>
	public void SetTime(string _time)
	{
		// The text is written as given, with no formatting or colour update.
		m_esfNum.text = _time;
	}

	/// <summary>
	/// ポイント表示の更新
	/// </summary>
	void UpdatePoint()
	{
		// 色更新
		if (COLOR_TYPE.NONE != colorType)
		{
			// Colours are recomputed only when a colour type is set; with NONE the existing
			// colours stay.
			Color mainNumColor  = GetColor(isColoredPointNum,  CATEGOTY_TYPE.MAIN, m_Num);
			Color subNumColor   = GetColor(isColoredPointNum,  CATEGOTY_TYPE.SUB,  m_Num);
			Color mainTextColor = GetColor(isColoredPointText, CATEGOTY_TYPE.MAIN, m_Num);
			Color subTextColor  = GetColor(isColoredPointText, CATEGOTY_TYPE.SUB,  m_Num);
			UpdateColor(EsfNum,  gsfNum,  mainNumColor,  subNumColor);
			UpdateColor(EsfText, gsfText, mainTextColor, subTextColor);
		}

		// N0 gives group separators and no decimals, so 12345 becomes 12,345 under a culture that
		// uses commas.
		string	sPoint = m_Num.ToString("N0") + (isSigned == true && 0 <= m_Num ? "" : "");
		UpdateText( EsfNum, gsfNum, sPoint);
	}
}
