// コロシアム用 ポイント表示部品
/// <summary>
/// Shows a point count such as "1,234" (with "+" in front when isSigned and the number is not
/// negative), coloured by the COLOR_TYPE set through SetNum.
/// </summary>
public class GUIColosseumPt : GUIColosseumNumText
{
	protected override string NumText()
	{
		// 符号付きなら 0 以上に "+" を付ける（負の数は ToString が "-" を付ける）
		return (isSigned == true && 0 <= m_Num ? "+" : "") + m_Num.ToString("N0");
	}
}
