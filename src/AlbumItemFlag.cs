using UnityEngine;
using System;

/// <summary>
/// A target id and a bit set of flags; each flag number is a bit position, so flag 2 sets value 4.
/// </summary>
public class AlbumItemFlag : LocalBaseData 
{
	/// <summary>
	/// 識別 ID
	/// </summary>
	private int				m_nTargetId;

	/// <summary>
	/// フラグ
	/// </summary>
	private int				m_nFlag;				// 特別なフラグ連想値


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AlbumItemFlag() : base()
	{
		m_nTargetId		= 0;
		m_nFlag			= 0;
	}

	//
	// プロパティ
	//
	
	public int TargetId
	{
		get { return m_nTargetId; }
		set { m_nTargetId = value; }
	}

	public int Flag
	{
		get { return m_nFlag; }
		set { m_nFlag = value; }
	}

	public bool SetFlag(int bit)
	{
		// The test shifts by the raw bit, but the set masks it to 0–31; in C# an int shift already
		// uses only the low five bits, so both agree.
		if( (m_nFlag & (1 << bit)) == 0 )
		{
			m_nFlag |= (1 << ((int)bit&0x1F) );
		}
		// Always returns false, whether or not the bit changed.
		return false; // なし
	}

	public bool ResetFlag(int bit)
	{
		if( (m_nFlag & (1 << bit)) != 0 )
		{
			m_nFlag &= ~(1 << ((int)bit&0x1F) );
		}
		return false; // なし
	}

	public bool CheckFlag(int bit)
	{
		return (m_nFlag & (1 << bit)) != 0;
	}

	//
	// ヘルパー
	//

	public void DumpLog( int id )
	{
	}

	//============================================================
	// LocalDataインターフェイス継承	
	//============================================================
	/// <summary>
	/// データ再設定用
	/// </summary>
	/// <returns><c>true</c>, if data string was loaded, <c>false</c> otherwise.</returns>
	/// <param name="strData">String data.</param>
	public override bool LoadDataString( string strData )
	{
		// 文字列を再生しつつデータ更新
		SetStringData( strData );	//後は取得側使用可能

		// Fields are read back in the order GetDataString pushes them: target id, then flag.
		m_nTargetId		= PopInt();
		m_nFlag			= PopInt();

		return true;
	}
	
	/// <summary>
	/// セーブ用のデータ文字列の取得
	/// </summary>
	/// <returns><c>true</c>, if data string was gotten, <c>false</c> otherwise.</returns>
	public override string	GetDataString()
	{
		ResetWork();
		
		// Data実体取得
		PushData( m_nTargetId );	// 1
		PushData( m_nFlag );		// 2

		return m_oStrData;
	}
}
