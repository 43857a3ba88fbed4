using UnityEngine;
using System;

/// <summary>
/// クライアント汎用データ <--> LocalBaseData
/// </summary>
public class ClientDataItem : LocalBaseData 
{
	/// <summary>
	/// 識別 ID
	/// </summary>
	private int				m_nTargetId;

	/// <summary>
	/// 値
	/// </summary>
	private int				m_nVal;

	/// <summary>
	/// 変更フラグ
	/// </summary>
	private bool			m_bModified;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ClientDataItem()
	{
		m_nTargetId		= 0;
		m_nVal			= 0;
		m_bModified		= false;
	}

	//
	// プロパティ
	//
	
	public int TargetId
	{
		get { return m_nTargetId; }
		set { m_nTargetId = value; }
	}

	public int Val
	{
		get { return (m_nVal); }
	}

	public bool IsModified
	{
		get { return (m_bModified); }
	}


	//
	// パブリック メソッド
	//

	public int GetVal()
	{
		return (m_nVal);
	}

	// 設定、変更があれば変更フラグを立てる
	public bool SetVal(int val)
	{
		// Setting the same value again leaves the modified flag as it was and returns false.
		if(m_nVal != val)
		{
			m_nVal = val;

			// 変更フラグを立てる
			m_bModified	= true;	// ここで上げてしまう。

			return true;
		}
		return false; // なし
	}

	// 変更フラグをクリア
	public void ClearModified()
	{
		// The flag is never cleared on change, only here, so it stays set until the caller clears
		// it after saving.
		m_bModified = false;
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

		// Loading does not touch the modified flag, so a freshly loaded item keeps its earlier
		// flag state.
		m_nTargetId		= PopInt();
		m_nVal			= PopInt();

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
		// Push order must match the pop order in LoadDataString: target id, then value.
		PushData( m_nVal );			// 2

		return m_oStrData;
	}
}
