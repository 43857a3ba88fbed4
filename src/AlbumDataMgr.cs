/*
 * Keeps in memory one AlbumItemFlag per monster master id, where each flag holds bits for the
 * MONSTER_FLAG values. SetMonsterFlag finds or creates the entry and sets a bit, and
 * CheckMonsterFlag reads one. CreateMonsterAlbumDataList turns the entries into monsterAlbumData
 * for display. SaveAll and LoadAll do nothing and return true, so the list lives only until
 * ResetAll or ClearAll empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlbumDataMgr  {

	/// <summary>
	/// Each value is a bit position inside AlbumItemFlag: DISCOVERY is bit value 1, DEFEAT is 2 and
	/// GET is 4.
	/// </summary>
	public enum MONSTER_FLAG
	{
		DISCOVERY	= 0,
		DEFEAT		= 1,
		GET			= 2,
	}

	/// <summary>
	/// モンスターアルバムフラグインスタンスのリスト
	/// </summary>
    private static List<AlbumItemFlag> s_oListMonsterFlag = new List<AlbumItemFlag>();

	//-----------------------------------------------

	/// <summary>
	/// 各変更点を確認し、変更アリならばファイルに保存
	/// </summary>
	/// <returns><c>true</c> カウント情報ファイルを保存 <c>false</c>保存失敗</returns>
    public static bool SaveAll()
    {
        // Nothing is written; the method only reports success.
        return true;
    }

    public static bool LoadAll()
    {	// サーバー追加のため廃止
        return true;
    }

	/// <summary>
	/// 各項目を初期化（リセット）
	/// </summary>
    public static void ResetAll()
    {
        // ClearAll calls this too, so both empty the shared static list.
        s_oListMonsterFlag.Clear();
	}

	/// <summary>
	/// 各項目をクリア（Managerの再利用が無い限り、クリアでよい）
	/// </summary>
	public static void ClearAll()
    {
		ResetAll();
	}

	public static bool SetMonsterFlag( int monsterMasterId, MONSTER_FLAG flag )
	{
		// A linear search by TargetId; since new entries are added only when no match is found,
		// each id has at most one entry.
		foreach( AlbumItemFlag item in s_oListMonsterFlag )
		{
			// まんなかテーブル操作系はTargetIdで参照
			if( item.TargetId == monsterMasterId )
			{
				// For an existing monster the result is whatever AlbumItemFlag.SetFlag returns.
				return item.SetFlag((int)flag);
			}
		}

		// 見つからないので生成する
		AlbumItemFlag newItem = new AlbumItemFlag();
		newItem.TargetId = monsterMasterId;

		// 指定のフラグを立てておく
		newItem.SetFlag((int)flag);

		// 保持リストに追加
		s_oListMonsterFlag.Add( newItem );
		// A newly created entry always reports true.
		return true;
	}

	public static bool CheckMonsterFlag( int monsterMasterId, MONSTER_FLAG flag )
	{
		foreach( AlbumItemFlag item in s_oListMonsterFlag )
		{
			// まんなかテーブル操作系はTargetIdで参照
			if( item.TargetId == monsterMasterId )
			{
				return item.CheckFlag((int)flag);
			}
		}
		// An id with no entry reports false for every flag.
		return false;
	}

	//-----------------------------------------------
	// DataBase系メソッド
	//-----------------------------------------------
	// モンスターアルバムように変換
	public static List<monsterAlbumData> CreateMonsterAlbumDataList()
	{
		List<monsterAlbumData>	albumList = new List<monsterAlbumData>();

		// モンスターアルバムフラグ情報からデータベースに登録されているフラグのみ拾います
		foreach( AlbumItemFlag flagItem in s_oListMonsterFlag )
		{
			// ここでモンスターが存在するかスキャン
			monsterMasterData masterData = masterDataManager.Instance.getMonsterMasterData( flagItem.TargetId );

			// 想定外
			if( masterData == null )
			{
				// Ids without monster master data are left out of the album list rather than
				// causing an error.
				continue;
			}

			// 引き渡し用データ生成
			monsterAlbumData conv_item = new monsterAlbumData();

			// 値を投入
			// マスタId
			conv_item.MonsterId	= flagItem.TargetId;
			// ステータス
			if( flagItem.CheckFlag((int)AlbumDataMgr.MONSTER_FLAG.GET))
			{
				// ゲットフラグが立っているのならば、ゲット済み判定
				conv_item.Status = monsterAlbumData.STATUS.GET;
			}
			else
			{
				// それ以外ならば、発見済み
				conv_item.Status = monsterAlbumData.STATUS.DISCOVERY;
			}

			// Status is GET only when the GET bit is set; for example, a flag value of 3
			// (DISCOVERY and DEFEAT) gives DISCOVERY.
			albumList.Add( conv_item );
		}
		return albumList;
	}
}
