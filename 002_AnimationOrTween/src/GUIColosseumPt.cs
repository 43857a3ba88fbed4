using UnityEngine;

// コロシアム用 ポイント表示部品
/// <summary>
/// Shows a point count such as "1,234" (with "+" in front when isSigned and the number is not
/// negative), coloured by the COLOR_TYPE set through SetNum.
/// </summary>
public class GUIColosseumPt : GUIColosseumNum
{
	protected override void Awake()
	{
		base.Awake();
		UpdatePoint();
	}

	public override void SetNum(int _before, int _after, bool _reverse = false)
	{
		base.SetNum(_before, _after, _reverse);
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
	/// ポイント表示の更新
	/// </summary>
	void UpdatePoint()
	{
		// 色更新
		if (COLOR_TYPE.NONE != colorType)
		{
			Color mainNumColor  = GetColor(isColoredPointNum,  CATEGOTY_TYPE.MAIN, m_Num);
			Color subNumColor   = GetColor(isColoredPointNum,  CATEGOTY_TYPE.SUB,  m_Num);
			Color mainTextColor = GetColor(isColoredPointText, CATEGOTY_TYPE.MAIN, m_Num);
			Color subTextColor  = GetColor(isColoredPointText, CATEGOTY_TYPE.SUB,  m_Num);
			UpdateColor(EsfNum,  gsfNum,  mainNumColor,  subNumColor);
			UpdateColor(EsfText, gsfText, mainTextColor, subTextColor);
		}

		// 符号付きなら 0 以上に "+" を付ける（負の数は ToString が "-" を付ける）
		string	sPoint = (isSigned == true && 0 <= m_Num ? "+" : "") + m_Num.ToString("N0");
		UpdateText(EsfNum, gsfNum, sPoint);
	}
}
