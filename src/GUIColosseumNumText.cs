using UnityEngine;

// コロシアム用 数値表示部品（GUIColosseumPt / GUIColosseumRank）の共通部分
/// <summary>
/// On Awake and on every SetNum, colours the number and its unit by the COLOR_TYPE set through
/// SetNum and shows NumText() as the number.
/// </summary>
public abstract class GUIColosseumNumText : GUIColosseumNum
{
	protected override void Awake()
	{
		base.Awake();
		UpdateNum();
	}

	public override void SetNum(int _before, int _after, bool _reverse = false)
	{
		base.SetNum(_before, _after, _reverse);
		UpdateNum();
	}

	public override void SetNum(int _num, COLOR_TYPE _colorType)
	{
		base.SetNum(_num, _colorType);
		UpdateNum();
	}

	public override void SetNum(int _num)
	{
		base.SetNum(_num);
		UpdateNum();
	}

	/// <summary>
	/// m_Num の表示文字列
	/// </summary>
	protected abstract string NumText();

	/// <summary>
	/// 数値表示の更新
	/// </summary>
	protected void UpdateNum()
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

		UpdateText(EsfNum, gsfNum, NumText());
	}
}
