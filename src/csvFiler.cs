using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using JsonFx.Json;

/// <summary>
/// Loads a headerless CSV text asset into rows keyed by the integer in each row's first column.
/// </summary>
public class csvFiler : MonoBehaviour {
	private Dictionary<int,Dictionary<string,string>> masterData;

	/// <summary>
	/// マスターデータを作成、Dictionaryに変数格納
	/// </summary>
	/// <param name="_fileName">マスターファイル名</param>
	/// <param name="_masterColumn">変数</param>
	public void createMasterData(string _fileName,string[] _masterColumn) {
		string data = loadTextFromFile(_fileName);
		string[][] assetMasterData = splitStringArray(data);
		int idOffset = assetMasterData.Length;
		
		masterData = new Dictionary<int, Dictionary<string, string>>();
		//０行目から値格納
		for (int i = 0; i < assetMasterData.Length; i++) {
			if(assetMasterData.Length<1)break;
			Dictionary<string,string> d = new Dictionary<string,string>();
			for(int n = 0;n < assetMasterData[i].Length;n++){
				// Column names are matched by position, so _masterColumn must have at least as
				// many entries as the widest row or this throws.
				d.Add(_masterColumn[n],assetMasterData[i][n]);
				Debug.Log(_masterColumn[n] + ":" + assetMasterData[i][n]);
			}
			// A duplicate or non-numeric first-column value throws here, so every row, including
			// any header line, must start with a unique integer.
			masterData.Add(int.Parse(assetMasterData[i][0]),d);
		}
	}

	/// <summary>
	/// 指定したIDのデータを取得
	/// </summary>
	/// <returns>取得したデータ</returns>
	/// <param name="_id">ID</param>
	/// <param name="_clm">取りたいカラムの名前</param>
	public string getMasterData(int _id,string _clm){
		// Throws KeyNotFoundException for an unknown id or column, and fails if createMasterData
		// has not run yet.
		Dictionary<string,string> d = masterData[_id];

		return d[_clm];
	}
	
	/// <summary>
	/// 指定したファイルを読み込む（拡張子がtxtのやつしか動かない）
	/// </summary>
	/// <returns>ファイルのデータ</returns>
	/// <param name="_fileName">ファイル名</param>
	private string loadTextFromFile(string _fileName) {
#if UNITY_EDITOR
		UnityEngine.Object objAsset = Resources.LoadAssetAtPath(_fileName, typeof(TextAsset));
#else
		string resPath = _fileName;
		int resIdx = resPath.LastIndexOf("Resources/");
		if (resIdx >= 0) resPath = resPath.Substring(resIdx + "Resources/".Length);
		resPath = Path.ChangeExtension(resPath, null);
		UnityEngine.Object objAsset = Resources.Load(resPath, typeof(TextAsset));
#endif
		TextAsset assetRef = (TextAsset)Instantiate(objAsset);
		Debug.Log("loadTextFromFile:" + assetRef.text);
		
		return assetRef.text;
	}
	
	
	/// <summary>
	/// ファイルのデータをカンマ、改行ごとに分割
	/// </summary>
	/// <returns>分割したデータ</returns>
	/// <param name="_text">書き込まれていたデータ</param>
	private string[][] splitStringArray(string _text) {
		int i;
		string tmpString;
		StringReader reader = new StringReader(_text);
		
		// 行数を取得
		i = 0;
		// The first pass only counts lines so the jagged array can be sized before the second pass
		// fills it.
		while(true){
			tmpString = reader.ReadLine();
			if (tmpString == null) break;
			else i++;
		}
		
		// 行数分配列を用意し直す
		reader = new StringReader(_text);
		string[][] m = new string[i][];
		
		// データを代入
		i = 0;
		while (true) {
			tmpString = reader.ReadLine();
			if (tmpString == null) break;
			m[i] = tmpString.Split(',');
			
			if (tmpString != null) {
				// Reading m[i][1] throws for any line with no comma, so every line must have at
				// least two fields.
				Debug.Log ("splitStringArray[" + i + "]" + m[i][1]);
				i++;
			}
			else break;
		}
		
		return m;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
