// コロシアム用 ランク（順位）表示部品
/// <summary>
/// Shows a rank such as "1,234". A rank of 0 or below is out of the ranking and shows the text
/// given by SetRankOutText instead (for example "-" or "圏外").
/// </summary>
public class GUIColosseumRank : GUIColosseumNumText
{
	private string	m_RankOutText = "-";		//	圏外時の表示

	/// <summary>
	/// 変化前後のランクの設定。順位は小さいほど良いので、isReward でなければ下がった時にPLUS色
	/// </summary>
	public override void SetNum(int _before, int _after, bool isReward = false)
	{
		base.SetNum(_before, _after, !isReward);
	}

	/// <summary>
	/// 圏外時のテキストの設定
	/// </summary>
	public void SetRankOutText(string _text)
	{
		m_RankOutText = _text;
		UpdateNum();
	}

	protected override string NumText()
	{
		// 0以下は圏外
		return (0 < m_Num) ? m_Num.ToString("N0") : m_RankOutText;
	}
}
