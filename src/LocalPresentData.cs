// プレゼントデータ(クライアント内部使用)
public class LocalPresentData : LocalBaseData
{
	/// <summary>
	/// Starts as NONE, unlike the album variant, which starts locked; SetEnable and SetRecieved set
	/// the later states.
	/// </summary>
	public PresentListItem.RECIEVE_STATUS m_nStatus;	// 受け取りステータス
	public string m_oStrTitle;							// 件名
	public string m_oStrTimeLimit;						// タイムリミット
	public string m_oStrTimeUpdate;						// 更新時間
	public AssetData m_oAsset;							// 報酬アイテム


	public LocalPresentData(AssetData asset, string title)
	{
		m_nStatus = PresentListItem.RECIEVE_STATUS.NONE;
		m_oStrTitle = title;
		// Both time strings are fixed by the constructor, and no method here changes them.
		m_oStrTimeLimit = "2014-01-01 00:00:00";
		m_oStrTimeUpdate = "2013-11-15 00:00:00";
		m_oAsset = asset;
	}

	public void SetStatus(PresentListItem.RECIEVE_STATUS status){ m_nStatus = status; }
	public void SetEnable(){ m_nStatus = PresentListItem.RECIEVE_STATUS.ENABLE; }
	public void SetRecieved(){ m_nStatus = PresentListItem.RECIEVE_STATUS.RECIEVED; }

	public void DumpLog()
	{
	}

	// データテーブルの文字列読み込み
	public override bool LoadDataString(string strData)
	{
		// Any input, null or empty included, is accepted, and the fields stay as they are.
		return (true);
	}

	// データテーブル文字列取得
	public override string GetDataString()
	{
		// Always empty, so nothing from this present is written out.
		return (string.Empty);
	}
}
