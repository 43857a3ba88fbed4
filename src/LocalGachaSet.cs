using UnityEngine;

/// <summary>
/// ガチャセットデータ.
/// </summary>
public class LocalGachaSet : LocalBaseData
{
	/// <summary>
	/// ガチャ名.
	/// </summary>
	public string m_oStrName;
	
	/// <summary>
	/// ガチャ説明.
	/// </summary>
	public string m_oStrDescription;
	
	/// <summary>
	/// ガチャカテゴリ.
	/// </summary>
	public GachaData.GACHA_CATEGORY m_nCategory;
	
	/// <summary>
	/// 価格タイプ.
	/// </summary>
	public GachaData.GACHA_PRICE m_nPriceType;
	
	/// <summary>
	/// 値段.
	/// </summary>
	public int m_nPrice;
	
	/// <summary>
	/// 無料フラグ.
	/// </summary>
	public bool m_bIsFree;
	
	/// <summary>
	/// ガチャロック中(複数プレイ不可).
	/// </summary>
	public bool m_bIsLock;
	
	/// <summary>
	/// 残り回数.
	/// </summary>
	public int m_nRestNum;
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="id">ID.</param>
	/// <param name="name">ガチャ名.</param>
	/// <param name="category">ガチャカテゴリ.</param>
	/// <param name="priceType">価格タイプ.</param>
	/// <param name="price">値段.</param>
	/// <param name="isFree">無料フラグ.</param>
	/// <param name="isLock">ガチャロック中(複数プレイ不可).</param>
	/// <param name="restNum">残り回数.</param>
	public LocalGachaSet(int id, string name, GachaData.GACHA_CATEGORY category, GachaData.GACHA_PRICE priceType, int price, bool isFree, bool isLock, int restNum)
	{
		// This overwrites the id the base constructor took from the shared counter, but that
		// counter has still moved on by one.
		m_nId = id;
		m_oStrName = name;
		m_oStrDescription = string.Empty;
		m_nCategory = category;
		m_nPriceType = priceType;
		m_nPrice = price;
		m_bIsFree = isFree;
		m_bIsLock = isLock;
		m_nRestNum = restNum;
	}
	
	/// <summary>
	/// 説明文の設定.
	/// </summary>
	/// <param name="desc">説明文.</param>
	public void SetDescription(string desc)
	{
		m_oStrDescription = desc;
	}
	
	/// <summary>
	/// Sets the free.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetFree(bool flag)
	{
		m_bIsFree = flag;
	}
	
	/// <summary>
	/// Sets the lock.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetLock(bool flag)
	{
		m_bIsLock = flag;
	}
	
	/// <summary>
	/// 残り回数の減算.
	/// </summary>
	/// <param name="dec">減算値.</param>
	public void DecrementNum(int dec)
	{
		// Clamped at 0, so taking away more than remains never goes negative.
		m_nRestNum -= dec;
		if (m_nRestNum < 0)
		{
			m_nRestNum = 0;
		}
	}
	
	/// <summary>
	/// ログ出力.
	/// </summary>
	public void DumpLog()
	{
	}
	
	/// <summary>
	/// 送信用ガチャリストの作成.
	/// </summary>
	/// <returns>送信用ガチャリスト.</returns>
	public GachaList CreateGachaList()
	{
		GachaList gachaList = new GachaList();
		gachaList.GachaThemeId = m_nId;
		gachaList.GachaCategory = (int)m_nCategory;
		gachaList.GachaName = m_oStrName;
		gachaList.GachaDescription = m_oStrDescription;
		gachaList.PriceType = (int)m_nPriceType;
		gachaList.Price = m_nPrice;
		// Lock is sent the other way round: locked gives GachaOpen 0 and unlocked gives 1.
		gachaList.GachaOpen = m_bIsLock ? 0 : 1;
		gachaList.GachaNum = m_nRestNum;
		gachaList.ItemId = 0;
		gachaList.HitMonsterNum = 1;
		gachaList.IsFree = m_bIsFree ? 1 : 0;
		gachaList.StartDateTime = "2010-01-01 00:00:00";
		gachaList.EndDateTime = "2030-01-01 00:00:00";
		return gachaList;
	}
}
