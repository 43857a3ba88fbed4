// アルバムプレゼントデータ(クライアント内部使用)
public class LocalAlbumPresentData : LocalBaseData
{

	/// <summary>
	/// Set to LOCK by the constructor; the four Set methods below are the only code here that
	/// changes it.
	/// </summary>
	public AlbumPresentListItem.STATUS m_nStatus;		// 受け取りステータス
	public int m_nNumComplete;							// 完成数
	/// <summary>
	/// The constructor stores the caller's array reference as it is, so later changes to that array
	/// show up here.
	/// </summary>
	public AssetData[] m_oaAsset;						// 報酬アイテム配列

	public LocalAlbumPresentData(int numComplete, AssetData[] assets)
	{
		m_nStatus = AlbumPresentListItem.STATUS.LOCK;
		m_nNumComplete = numComplete;
		m_oaAsset = assets;
	}

	public void SetStatus(AlbumPresentListItem.STATUS status){ m_nStatus = status; }
	public void SetLock(){ m_nStatus = AlbumPresentListItem.STATUS.LOCK; }
	public void SetEnable(){ m_nStatus = AlbumPresentListItem.STATUS.ENABLE; }
	public void SetRecieved(){ m_nStatus = AlbumPresentListItem.STATUS.RECIEVED; }

	public void DumpLog()
	{
	}

	// データテーブルの文字列読み込み
	public override bool LoadDataString(string strData)
	{
		// Reports success for any input, null or empty included, and leaves every field unchanged.
		return (true);
	}

	// データテーブル文字列取得
	public override string GetDataString()
	{
		// Returns an empty string, so no field of this object is written out.
		return (string.Empty);
	}
}
