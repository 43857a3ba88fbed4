using UnityEngine;

// コロシアム用 ランク（順位）表示部品
/// <summary>
/// Shows a rank such as "1,234". A rank of 0 or below is out of the ranking and shows the text
/// given by SetRankOutText instead (for example "-" or "圏外").
/// </summary>
public class GUIColosseumRank : GUIColosseumNum
{
	private string	m_RankOutText = "-";		//	圏外時の表示

	protected override void Awake()
	{
		base.Awake();
		UpdateRank();
	}

	/// <summary>
	/// 変化前後のランクの設定。順位は小さいほど良いので、isReward でなければ下がった時にPLUS色
	/// </summary>
	public override void SetNum(int _before, int _after, bool isReward = false)
	{
		base.SetNum(_before, _after, !isReward);
		UpdateRank();
	}

	/// <summary>
	/// ランクの設定
	/// </summary>
	public override void SetNum(int _rank, COLOR_TYPE _colorType)
	{
		base.SetNum(_rank, _colorType);
		UpdateRank();
	}

	/// <summary>
	/// ランクの設定
	/// </summary>
	public override void SetNum(int _rank)
	{
		base.SetNum(_rank);
		UpdateRank();
	}

	/// <summary>
	/// 圏外時のテキストの設定
	/// </summary>
	public void SetRankOutText(string _text)
	{
		m_RankOutText = _text;
		UpdateRank();
	}

	/// <summary>
	/// ランク表示の更新
	/// </summary>
	void UpdateRank()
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

		// 0以下は圏外
		string	sRank = (0 < m_Num) ? m_Num.ToString("N0") : m_RankOutText;
		UpdateText(EsfNum, gsfNum, sRank);
	}
}
