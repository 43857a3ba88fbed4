using UnityEngine;

/// <summary> フューズ情報 </summary>
public class MultiExchangeInfo
{
	/// <summary>
	/// UNLIMIT is 0, so a value that is never set counts as unlimited.
	/// </summary>
	public enum LIMIT_TYPE {
		UNLIMIT		= 0,							// 制限無し
		LIMIT,										// 制限付き
	}

	public int				exchangeId;				// 交換ID
	public bool				isSecret;				// 表示フラグ
	public LIMIT_TYPE		limitType;				// 交換制限タイプ
	public int				limitCount;				// 交換可能回数
	public int				exchangeCount;			// 今まで交換を行った回数
	public AssetData[]		froms;					// 消費情報
	public AssetData[]		tos;					// 交換情報
	
	/// <summary> コンストラクタ </summary>
	public MultiExchangeInfo ()
	{
	}
	
	/// <summary> ログ表示 </summary>
	public void	DumpLog( int id )
	{
		Debug.Log( DumpLogStr( id ) );
	}
	
	/// <summary> ログ文字列 </summary>
	public string DumpLogStr( int id )
	{
		string log = "MultiExchangeInfo[" + id + "]\n";
		log += "# exchangeId = " + exchangeId + "\n";
		log += "# isSecret = " + isSecret + "\n";
		log += "# limitType = " + limitType + "\n";
		log += "# limitCount = " + limitCount + "\n";
		log += "# exchangeCount = " + exchangeCount + "\n";
		log += "# [froms] = " + froms.Length + "\n";
		for( int i=0; i<froms.Length; ++i ) { log += froms[i].DumpLogStr( i ); }
		log += "# [tos] = " + tos.Length + "\n";
		for( int j=0; j<tos.Length; ++j ) { log += tos[j].DumpLogStr( j ); }
		return log;
	}
	
	/// <summary> 素材モンスター情報取得 </summary>
	public AssetData[] GetFromItems()
	{
		return froms;
	}
	
	/// <summary> 合成モンスター情報取得 </summary>
	public AssetData GetToItem()
	{
		return tos[0];
	}
}
