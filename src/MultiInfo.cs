/*
 * Gathers the multi-play state: dungeon infos, open term, settings, owned item data, exchange
 * infos, the last exchange item, material monsters keyed by int, dungeon level, new exchange ids
 * and the room list. The constructor gives most references an empty array or a new object, but
 * setting and newExchangeIds stay null until assigned. DumpLog reads both, so they must be set
 * before it is called; it logs dungeons one by one, then builds the remaining sections into one
 * string.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiInfo
{
	public MultiDungeonInfo[]							dungeons;						// マルチダンジョン情報
	public string										openTerm;						// 開催期間
	public MultiDungeonSetting							setting;						// バトルパズルの時間などの設定変更がきた場合に変動する可能性
	public AssetData[]									itemDatas;						// マルチアイテムを持っているか確認するための情報
	public MultiExchangeInfo[]							exchangeInfos;					// フューズ情報
	public MultiLastExchangeItem						lastExchangeItem;				// フューズ最終進化アイテム情報
	public Dictionary<int, MultiMonsterMaterial>		monsterMaterials = new Dictionary<int, MultiMonsterMaterial>();		// マルチミッションで手に入れた素材モンスター
	public int											dungeonLevel;					// ダンジョンマルチビュー下部の火力パーセント数
	public int[]										newExchangeIds;					// マルチイーレポン取得情報
	public APISocketCallbackMatchingGetRoomList			roomList;						// マルチ協力ルーム取得処理

	public MultiInfo ()
	{
		dungeons		= new MultiDungeonInfo[0];
		openTerm		= string.Empty;
		lastExchangeItem= new MultiLastExchangeItem();
		exchangeInfos	= new MultiExchangeInfo[0];
		itemDatas		= new AssetData[0];
		monsterMaterials.Clear();
		roomList		= new APISocketCallbackMatchingGetRoomList();
	}
	
	public void DumpLog()
	{
		Debug.Log( "# MultiInfo num = " + dungeons.Length );
		for( int i=0; i<dungeons.Length; ++i ) { dungeons[i].DumpLog( i ); }
		Debug.Log( "# openTerm = " + openTerm );
		setting.DumpLog();
		
		string log = "# [MultiInfo] itemDatas num = " + itemDatas.Length + "\n";
		for( int j=0; j<itemDatas.Length; ++j ) { log += itemDatas[j].DumpLogStr( j ); }
		
		log += "# exchangeInfos num = " + exchangeInfos.Length + "\n";
		for( int k=0; k<exchangeInfos.Length; ++k ) { log += exchangeInfos[k].DumpLogStr( k ); }
		log += lastExchangeItem.DumpLogStr();
		
		log += "# monsterMaterials num = " + monsterMaterials.Count + "\n";
		// Materials are logged in dictionary enumeration order, each key passed as the id label.
		foreach( KeyValuePair<int, MultiMonsterMaterial> element in monsterMaterials) { log += element.Value.DumpLogStr( element.Key ); }
		
		log += "# dungeonLevel = " + dungeonLevel + "\n";
		log += "# newExchangeIds num = " + newExchangeIds.Length + "\n";
		for( int l=0; l<newExchangeIds.Length; ++l ) { log += "[" + l + "]=" + newExchangeIds[l] + "\n"; }
		Debug.Log( log );
	}
	
}
