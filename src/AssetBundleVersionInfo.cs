/*
 * Holds an asset bundle's file name, version number, save type and save directory, and converts
 * them to and from a string through the LocalBaseData methods. The pairs FileName/AssetBundleName,
 * VersionNo/Version, SaveType/AssetBundleGroup and SaveDirectory/AccessPath each read and write
 * one shared field, so setting one name changes the other.
 */
using UnityEngine;
using System;

public class AssetBundleVersionInfo : LocalBaseData
{
	private string m_oStrFileName;
	private int m_nVersionNo;
	private string m_oStrSaveType;
	private string m_oStrSaveDirectory;
	
	public AssetBundleVersionInfo()
	{
		m_oStrFileName		 = string.Empty;
		m_nVersionNo		 = 0;
		m_oStrSaveType		 = string.Empty;
		m_oStrSaveDirectory	 = string.Empty;
	}

	public AssetBundleVersionInfo(string strName,int ver,string strType,string strDirectory)
	{
		m_oStrFileName		 = strName;
		m_nVersionNo		 = ver;
		m_oStrSaveType		 = strType;
		m_oStrSaveDirectory	 = strDirectory;
	}

	public string FileName
	{
		get { return m_oStrFileName; }
		set { m_oStrFileName = value;}
	}
	
	public string AssetBundleName
	{
		get { return m_oStrFileName; }
		set { m_oStrFileName = value;}
	}
	
	public int VersionNo
	{
		get { return m_nVersionNo; }
		set{ m_nVersionNo = value;}
	}

	public int Version
	{
		get { return m_nVersionNo; }
		set{ m_nVersionNo = value;}
	}
	
	public string SaveType
	{
		get { return m_oStrSaveType; }
		set{ m_oStrSaveType = value;}
	}

	public string AssetBundleGroup
	{
		get { return m_oStrSaveType; }
		set{ m_oStrSaveType = value;}
	}

	public string SaveDirectory
	{
		get { return m_oStrSaveDirectory; }
		set{ m_oStrSaveDirectory = value;}
	}

	public string AccessPath
	{
		get { return m_oStrSaveDirectory; }
		set{ m_oStrSaveDirectory = value;}
	}
	
	/////////////////////
	// public method
	//
	// バージョン番号の整合性を確認
	public bool CheckVersionUpdated(int ver)
	{
		// Returns true for any difference, not only a newer number: stored 3 checked against 5, or
		// 5 against 3, both give true.
		return m_nVersionNo != ver;
	}

	//ログ出力
	public	void DumpLog( int id )
	{
	}
	
	/////////////////////
	// LocalBaseData関数
	/// <summary>
	/// Loads the data string.
	/// </summary>
	/// <returns>成功したらtrue、失敗したらfalse.</returns>
	/// <param name="strData">UserData形式の文字列.</param>
	public override bool LoadDataString(string strData)
	{
		// 文字列をパース
		SetStringData(strData);
		
		// Fields are popped in the same order GetDataString pushes them (name, version, type,
		// directory), so reordering one side without the other shifts every value into the wrong
		// field.
		m_oStrFileName 		= PopString();
		m_nVersionNo		= PopInt();
		m_oStrSaveType		= PopString();
		m_oStrSaveDirectory	= PopString();
		ResetWork();
		// Always reports success, whatever the content of strData.
		return true;
	}
	
	/// <summary>
	/// Gets the data string.
	/// </summary>
	/// <returns>UserData形式で保存するための文字列.</returns>
	public override string GetDataString()
	{
		// ResetWork runs before the pushes, and the returned m_oStrData is what those four pushes
		// build in the base class.
		ResetWork();
		PushData(m_oStrFileName);
		PushData(m_nVersionNo);
		PushData(m_oStrSaveType);
		PushData(m_oStrSaveDirectory);
		return m_oStrData;
	}
}
