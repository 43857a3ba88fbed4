/*
 * Keeps client-side settings and one-time flags as id/integer pairs in a static list that is
 * persisted to PlayerPrefs as a version number, an item count and one joined string. LoadAll reads
 * that data back, and whether or not the read succeeds, FixAll then adds a default entry for every
 * id it lists that is still missing. Flags are stored as 1 or 0 through the same items as plain
 * values. Changes reach PlayerPrefs only when SaveAll runs and at least one item reports a
 * modification. Separate PlayerPrefs keys, written directly, hold the gacha lineup id and
 * timestamp, the date the event popup was last seen, a room message, and the transfer code with
 * its limit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClientDataMgr
{
	public enum DATA_ID
	{
		DEBUG_NONE = 0,								// デバッグ：なし
		DEBUG_ALL = 1,								// デバッグ：すべて
		OPTION_BGM= 10000,							// オプション：BGM
		OPTION_SE = 10001,							// オプション：SE
		OPTION_ATTRIBUTE = 10002,					// オプション：属性有利フレーム
		OPTION_SKILL = 10003,						// オプション：スキル発動演出

		PUSH_UPDATE = 10004,						// プッシュ通知許可設定 アップデート情報
		PUSH_EVENT = 10005,							// プッシュ通知許可設定 イベント情報
		PUSH_LIFE = 10006,							// プッシュ通知許可設定 スタミナMAX通知
		PUZZLE_SPEED = 10007,						// パズルルーレット速度
		PUSH_RECIEVE_FRIEND_REQUEST = 10008,		// プッシュ通知許可設定 フレンド申請を受けた時
		PUSH_RECIEVE_PROFILE_COMMENT = 10009,		// プッシュ通知許可設定 プロフィールコメントを受けた時

		IS_VIEW_COLLECTION = 10010,					// 表示状態ドロップアイテム

		MULTI_CREATE_ROOM_STANCE = 10011,			// 立ち回り情報
		MULTI_CREATE_ROOM_REQUITMENT = 10012,		// 募集要項


		TUTORIAL_GACHA = 20000,						// ユーザ情報：ガチャ演出確認済み
		TUTORIAL_MONSTEREVOLUTION = 20001,			// ユーザ情報：モンスター進化演出確認済み
		TUTORIAL_MONSTERTOP = 20002,				// ユーザ情報：モンスターTOP遷移済み
		TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION = 20003,	// ユーザ情報：モンスター強化時所持モンスター確認済み
		TUTORIAL_PARTY = 20004,						// ユーザ情報：パーティ編成機能説明済み
		TUTORIAL_SHAKE = 20005,						// ユーザ情報：シェイク演出済み
		TUTORIAL_STAR_PIECE = 20006,				// ユーザ情報：スターピース説明済み
		TUTORIAL_FRIEND = 20007,					// ユーザ情報：フレンド申請設定ずみ
		TUTORIAL_MONSTER_ALBUM = 20008,				// ユーザ情報：モンスター図鑑機能説明済み
		TUTORIAL_RARE_MONSTER_GET = 20009,			// ユーザ情報：レアモンスター入手演出済み
		TUTORIAL_DAILY_DUNGEON = 20010,				// ユーザ情報：デイリーダンジョン挑戦済み
		TUTORIAL_MONSTER_EXTENSION = 20011,			// ユーザ情報：モンスター数拡張演出済み
		TUTORIAL_PUZZLE_ABOUT_BLOCK = 20012,		// ユーザ情報：パズル妨害ブロック演出済み
		TUTORIAL_PROFILE_1 = 20013,					// ユーザ情報：プロフィール演出（トップ）
		TUTORIAL_PROFILE_2 = 20014,					// ユーザ情報：プロフィール演出（探索シーン出現）
		TUTORIAL_PROFILE_3 = 20015,					// ユーザ情報：プロフィール演出（日替わりバトル部屋）
		TUTORIAL_STAGE_EVENT = 20016,				// ユーザ情報：ステージギミック演出
		TUTORIAL_LIFE_SHORTAGE = 20017,				// ユーザ情報：ライフ切れ演出
		TUTORIAL_MONSTER_DETAIL_FOR_POWER_UP = 20018,	// ユーザ情報：モンスター詳細「強化」演出
		TUTORIAL_MONSTER_DETAIL_FOR_EVOLUTION = 20019,	// ユーザ情報：モンスター詳細「進化」演出
		TUTORIAL_NIKOTAMA = 20020,					// ユーザ情報：探索シーンでの「にこ玉」演出
		TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2 = 20021,	// ユーザ情報：パズル難易度アップ演出
		TUTORIAL_PUZZLE_ABOUT_BLOCK_LV3 = 20022,	// ユーザ情報：パズル難易度アップ演出（3回目）
		TUTORIAL_SKILL_MIXER = 20023,				// ユーザ情報：スキルミキサー演出
		TUTORIAL_EVENT_ENDLESS_DUNGEON = 20024,		// ユーザ情報：無限回廊イベント演出
		TUTORIAL_WORLD3_RELEASE = 20025,			// ユーザ情報：ワールド３解放演出
		TUTORIAL_PUZZLE_ABOUT_BIND = 20026,			// ユーザ情報：バインドブロック演出
		TUTORIAL_WORLD03_TOWER = 20027,				// ユーザ情報：ワールド３搭ダンジョン解放演出
		TUTORIAL_WORLD02_CLEAR = 20028,				// ユーザ情報：ワールド２クリア演出
		TUTORIAL_EVENT_ID002 = 20029,				// ユーザ情報：イベント演出ID002
		TUTORIAL_ADVENT = 20030,					// ユーザ情報：降臨演出
		TUTORIAL_COLOSSEUM = 20031,					// ユーザ情報：闘技場
		TUTORIAL_COLOSSEUM_LEAGUE_ATTACK_IGNORE_SKILL = 20032,	// ユーザ情報：闘技場リーグ戦1on1　スキル無効
		TUTORIAL_COLOSSEUM_LEAGUE_TOP = 20033,		// ユーザ情報：闘技場リーグ戦Top
		TUTORIAL_COLOSSEUM_LEAGUE_BATTLE_FIRST = 20034,	// ユーザ情報：闘技場リーグ戦バトル結果
		TUTORIAL_PUZZLE_ABOUT_SILENCE = 20035,		// ユーザ情報：沈黙ブロック演出
		TUTORIAL_EVENT_ID003 = 20036,				// ユーザ情報：イベント演出ID003
		CHECK_COLOSSEUM_BADGE = 20037,				// ユーザ情報：闘技場バッジ確認
		TUTORIAL_EVENT_ID004 = 20038,				// ユーザ情報：イベント演出ID004
		TUTORIAL_EVENT_ID005 = 20039,				// ユーザ情報：イベント演出ID005
		TUTORIAL_FIRST_SALE = 20040,				// ユーザ情報：初回販売演出
		TUTORIAL_FIRST_MULTI_PLAY = 20041,			// ユーザ情報：マルチプレイ初回演出

		NEW_GACHA = 30000,							// フラグ系
		EVENT_ID = 40000,							// 値系

		SYSTEM_AGREEMENT = 90000,					// 利用規約

		API_PROFILE_COMMENT_DONE = 90001,			// プロフィールコメントセット済み
		API_LEADER_MONSTER_DONE = 90002,			// リーダーモンスターセット済み
	};

	/// <summary>
	/// SaveAll writes this number and LoadAll0 rejects saved data holding any other value, so
	/// changing it makes existing saves fail to load and leaves FixAll defaults in their place.
	/// </summary>
	public const int DATA_VERSION = 99;
	private const string KEY_CLIENT_DATA_VERSION = "cd_DataVersion";
	private const string KEY_CLIENT_DATA_NUM = "cd_DataNum";
	private const string KEY_CLIENT_DATA_ARRAY = "cd_DataArray";
	private const string KEY_CLIENT_DATA_TRANSFER_CODE = "cd_TransferCode";
	private const string KEY_CLIENT_DATA_TRANSFER_LIMIT = "cd_TransferLimit";

	// ガチャ新規をガチャラインアップIDとガチャター破綻タイムスタンプで管理
	private const string KEY_GACHA_CONTROL_ID = "cd_GachaControlId";
	private const string KEY_GACHA_TIMESTAMP = "cd_GachaTimeStamp";

	// イベントポップアップ確認日付
	private const string KEY_CHECK_EVENT_POPUP_DATE = "cd_CheckEventPopupDate";

	// マルチ部屋作成コメント
	private const string KEY_MULTI_CREATE_ROOM_MESSAGE = "cd_MultiCreateRoomMessage";
	
	private static int s_nVerData = 0;
	/// <summary>
	/// Shared by every accessor below; lookups scan it linearly and the first item whose TargetId
	/// matches wins, while the setters update an existing match before appending, so they add at
	/// most one item per id.
	/// </summary>
	private static List<ClientDataItem> s_oListClientData = new List<ClientDataItem>();

	// マルチ部屋作成用コメント初期化
	public static void InitMultiCreateRoomMessage()
	{
		// Stores an empty string rather than deleting the key, so the getter returns an empty
		// message afterwards.
		PlayerPrefs.SetString(KEY_MULTI_CREATE_ROOM_MESSAGE, string.Empty);
	}

	// マルチ部屋作成用コメントセット
	public static void SetMultiCreateRoomMessage(string message)
	{
		PlayerPrefs.SetString(KEY_MULTI_CREATE_ROOM_MESSAGE, message);
	}

	// マルチ部屋作成用コメント取得
	public static string GetMultiCreateRoomMessage()
	{
		return PlayerPrefs.GetString(KEY_MULTI_CREATE_ROOM_MESSAGE);
	}

	private static string GetNowDate()
	{
		// The result is local time formatted by the current culture, and callers compare it only
		// as a string.
		return DateTime.Now.ToShortDateString();
	}

	public static bool IsPopupEventPopupDialog()
	{
		string m_data = GetNowDate();
		string s_data = PlayerPrefs.GetString(KEY_CHECK_EVENT_POPUP_DATE);

		// True whenever the stored string differs from today's, which includes the case where
		// nothing has been stored yet and GetString returns its empty default.
		return (m_data != s_data) ? true : false;
	}

	public static void SetReadEventPopupDialogToday()
	{
		string m_data = GetNowDate();
		// After this call IsPopupEventPopupDialog returns false until the local date string
		// changes, for example on the next day.
		PlayerPrefs.SetString(KEY_CHECK_EVENT_POPUP_DATE, m_data);
	}

	/// <summary>
	/// ガチャ新規初期設定
	/// </summary>
	private static void ResetGachaNew(int _controlId, int _timestamp)
	{
		PlayerPrefs.SetInt(KEY_GACHA_CONTROL_ID, _controlId);
		PlayerPrefs.SetInt(KEY_GACHA_TIMESTAMP, _timestamp);
		// The two ints go to PlayerPrefs at once, but the cleared NEW_GACHA flag changes only the
		// in-memory list and is persisted on the next SaveAll.
		SetClientFlag(DATA_ID.NEW_GACHA, false);
	}

	/// <summary>
	/// ガチャ新規を見たかどうかの設定
	/// </summary>
	public static void SetupGachaNew(int _controlId, int _timestamp)
	{
		// Resets when either the lineup id or the timestamp differs from the stored one: stored
		// (5, 1000) and a call with (5, 1200) reset and store (5, 1200), while a repeat call with
		// (5, 1200) changes nothing; with no stored keys GetInt gives 0, so a first call with a
		// non-zero id resets.
		int controlId = PlayerPrefs.GetInt(KEY_GACHA_CONTROL_ID);
		if (_controlId != controlId)
		{
			ResetGachaNew(_controlId, _timestamp);
			return;
		}

		int timstamp = PlayerPrefs.GetInt(KEY_GACHA_TIMESTAMP);
		if (_timestamp != timstamp)
		{
			ResetGachaNew(_controlId, _timestamp);
			return;
		}
	}

	public static bool CheckModified()
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.IsModified)
			{
				return true;
			}
		}
		return false;
	}

	public static bool SaveAll()
	{
		// Writes nothing when no item is modified, and the method returns true either way.
		if(CheckModified() == false)
		{
			return true;
		}
		PlayerPrefs.SetInt(KEY_CLIENT_DATA_VERSION, DATA_VERSION);
		int dataNum = 0;
		string dataLine = string.Empty;

		dataNum = s_oListClientData.Count;
		foreach(ClientDataItem item in s_oListClientData)
		{
			dataLine += item.GetDataString() + SaveDataMgr.s_cSepObj;
			// Each item's modified mark is cleared as it is appended, so a second SaveAll with no
			// new changes does nothing.
			item.ClearModified();
		}
		if(dataLine.Length > 0)
		{
			// Trims the last character from the joined line; LoadAll0 splits on the separator's
			// characters and needs exactly as many fields as the saved count.
			dataLine = dataLine.Substring(0, dataLine.Length - 1);
		}
		PlayerPrefs.SetInt(KEY_CLIENT_DATA_NUM, dataNum);
		PlayerPrefs.SetString(KEY_CLIENT_DATA_ARRAY, dataLine);

		return true;
	}

	public static bool LoadAll()
	{
		// FixAll runs even when loading fails, so the list always holds the listed defaults
		// afterwards; the return value only tells whether saved data was read.
		bool ret = LoadAll0();
		FixAll();
		return ret;
	}


	private static bool LoadAll0()
	{
		// These early exits return before the list is cleared, so whatever is already in memory
		// stays and FixAll fills in around it.
		if(PlayerPrefs.HasKey(KEY_CLIENT_DATA_VERSION) == false)
		{
			return false;
		}
		if(PlayerPrefs.HasKey(KEY_CLIENT_DATA_NUM) == false)
		{
			return false;
		}
		if(PlayerPrefs.HasKey(KEY_CLIENT_DATA_ARRAY) == false)
		{
			return false;
		}

		int version = PlayerPrefs.GetInt(KEY_CLIENT_DATA_VERSION);
		if(version != DATA_VERSION)
		{
			return false;
		}

		// The list is cleared only after the version check passes, so a later count mismatch or a
		// bad item returns with the list partly filled.
		s_oListClientData.Clear();
		int dataNum = PlayerPrefs.GetInt(KEY_CLIENT_DATA_NUM);
		string dataLine = PlayerPrefs.GetString(KEY_CLIENT_DATA_ARRAY);
		string[] dataArray = dataLine.Split(SaveDataMgr.s_cSepObj.ToCharArray());
		// A saved count of 3 needs three split fields; a count of 0 never matches, because
		// splitting an empty line yields one empty field.
		if(dataNum != dataArray.Length)
		{
			return false;
		}
		for(int loop = 0 ; loop < dataNum ; ++loop)
		{
			ClientDataItem item = new ClientDataItem();
			if(item.LoadDataString(dataArray[loop]) == false)
			{
				return false;
			}
			s_oListClientData.Add(item);
		}

		return true;
	}

	/// <summary>
	/// Clears only the in-memory list, leaving PlayerPrefs untouched; the list then holds only the
	/// defaults.
	/// </summary>
	public static void ResetAll()
	{
		s_oListClientData.Clear();
		FixAll();
	}

	/// <summary>
	/// Appends only ids that are absent and never overwrites a loaded value, so an id added here
	/// later gets its default on older saves; DEBUG_ALL is not listed and is absent unless set
	/// elsewhere.
	/// </summary>
	private static void FixAll()
	{
		// デバッグ
		SetDefaultIfNotExist(DATA_ID.DEBUG_NONE, false);

		// オプション
		SetDefaultIfNotExist(DATA_ID.OPTION_BGM, true);
		SetDefaultIfNotExist(DATA_ID.OPTION_SE, true);
		SetDefaultIfNotExist(DATA_ID.OPTION_ATTRIBUTE, true);
		SetDefaultIfNotExist(DATA_ID.OPTION_SKILL, true);

		// プッシュ通知
		SetDefaultIfNotExist(DATA_ID.PUSH_UPDATE, true);
		SetDefaultIfNotExist(DATA_ID.PUSH_EVENT, true);
		SetDefaultIfNotExist(DATA_ID.PUSH_LIFE, true);
		// Puzzle speed is the one integer option here; its default is 1, not a flag.
		SetDefaultIfNotExist(DATA_ID.PUZZLE_SPEED, 1);

		SetDefaultIfNotExist(DATA_ID.PUSH_RECIEVE_FRIEND_REQUEST, false);
		SetDefaultIfNotExist(DATA_ID.PUSH_RECIEVE_PROFILE_COMMENT, true);

		// チュートリアルフラグ
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_GACHA, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTEREVOLUTION, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTERTOP, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTERCOMPOSITIONCONFIRMATION, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PARTY, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_SHAKE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_STAR_PIECE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_FRIEND, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTER_ALBUM, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_RARE_MONSTER_GET, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_DAILY_DUNGEON, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTER_EXTENSION, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PROFILE_1, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PROFILE_2, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PROFILE_3, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_STAGE_EVENT, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_LIFE_SHORTAGE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_POWER_UP, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_MONSTER_DETAIL_FOR_EVOLUTION, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_NIKOTAMA, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV3, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_SKILL_MIXER, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_WORLD3_RELEASE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PUZZLE_ABOUT_BIND, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_WORLD03_TOWER, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_WORLD02_CLEAR, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_EVENT_ID002, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_ADVENT, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_COLOSSEUM, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_ATTACK_IGNORE_SKILL, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_TOP, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_BATTLE_FIRST, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_PUZZLE_ABOUT_SILENCE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_EVENT_ID003, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_EVENT_ID004, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_EVENT_ID005, false);
		SetDefaultIfNotExist(DATA_ID.CHECK_COLOSSEUM_BADGE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_FIRST_SALE, false);
		SetDefaultIfNotExist(DATA_ID.TUTORIAL_FIRST_MULTI_PLAY, false);

		// フラグ系
		SetDefaultIfNotExist(DATA_ID.EVENT_ID, 0);
		SetDefaultIfNotExist(DATA_ID.NEW_GACHA, false);

		// その他
		SetDefaultIfNotExist(DATA_ID.SYSTEM_AGREEMENT, false);

		// API
		SetDefaultIfNotExist(DATA_ID.API_PROFILE_COMMENT_DONE, false);
		SetDefaultIfNotExist(DATA_ID.API_LEADER_MONSTER_DONE, false);

		// マルチ部屋
		SetDefaultIfNotExist(DATA_ID.MULTI_CREATE_ROOM_STANCE, false);
		SetDefaultIfNotExist(DATA_ID.MULTI_CREATE_ROOM_REQUITMENT, false);
	}
	
	/// <summary>
	/// Appends a new item holding the default only when no item with this id exists.
	/// </summary>
	private static void SetDefaultIfNotExist(DATA_ID dataId, int val)
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.TargetId == (int)dataId)
			{
				return;
			}
		}
		ClientDataItem newItem = new ClientDataItem();
		newItem.TargetId = (int)dataId;
		newItem.SetVal(val);
		s_oListClientData.Add(newItem);
	}

	public static void SetDefaultIfNotExist(DATA_ID dataId, bool flag)
	{
		// Flags map to 1 for true and 0 for false.
		SetDefaultIfNotExist(dataId, (flag) ? 1 : 0);
	}

	/// <summary>
	/// Returns 0 for an absent id, which cannot be told apart from a stored 0.
	/// </summary>
	public static int GetClientData(DATA_ID dataId)
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.TargetId == (int)dataId)
			{
				return item.GetVal();
			}
		}
		return 0;
	}

	public static bool SetClientData(DATA_ID dataId, int val)
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.TargetId == (int)dataId)
			{
				// An existing item returns whatever SetVal reports; a newly appended item always
				// gives true.
				return item.SetVal(val);
			}
		}
		ClientDataItem newItem = new ClientDataItem();
		newItem.TargetId = (int)dataId;
		newItem.SetVal(val);
		s_oListClientData.Add(newItem);
		return true;
	}
	
	public static bool CheckClientFlag(DATA_ID dataId)
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.TargetId == (int)dataId)
			{
				// Any non-zero value reads as true, so an integer setting such as a puzzle speed
				// of 1 would also read as set.
				return (item.GetVal() != 0);
			}
		}
		return false;
	}

	public static bool SetClientFlag(DATA_ID dataId, bool flag)
	{
		foreach(ClientDataItem item in s_oListClientData)
		{
			if(item.TargetId == (int)dataId)
			{
				return item.SetVal((flag) ? 1 : 0);
			}
		}
		ClientDataItem newItem = new ClientDataItem();
		newItem.TargetId = (int)dataId;
		newItem.SetVal((flag) ? 1 : 0);
		s_oListClientData.Add(newItem);
		return true;
	}

	/**
	 * 全部リセットする関数
	 * 基本Debug用
	 */
	public static void ClearAll()
	{
		// Removes the persisted list and transfer keys, then ResetAll rebuilds the in-memory
		// defaults; the gacha, popup date and room message keys stay in place.
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_VERSION);
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_NUM);
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_ARRAY);
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_TRANSFER_CODE);
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_TRANSFER_LIMIT);
		ResetAll();
	}
	public static bool SaveTransferInfo(string code, string limit)
	{
		// Null or empty code or limit returns false without writing either key.
		if(code == null || code.Length <= 0)
		{
			return false;
		}
		if(limit == null || limit.Length <= 0)
		{
			return false;
		}

		PlayerPrefs.SetString(KEY_CLIENT_DATA_TRANSFER_CODE, code);
		PlayerPrefs.SetString(KEY_CLIENT_DATA_TRANSFER_LIMIT, limit);

		return true;
	}

	public static bool LoadTransferInfo(out string code, out string limit)
	{
		code = PlayerPrefs.GetString(KEY_CLIENT_DATA_TRANSFER_CODE);
		limit = PlayerPrefs.GetString(KEY_CLIENT_DATA_TRANSFER_LIMIT);
		// When CalcTimeString.IsBefore accepts the limit, the stored pair is returned; otherwise
		// both outputs are emptied and both keys deleted, so a later call also returns false.
		if(CalcTimeString.IsBefore(limit))
		{
			return true;
		}
		code = string.Empty;
		limit = string.Empty;
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_TRANSFER_CODE);
		PlayerPrefs.DeleteKey(KEY_CLIENT_DATA_TRANSFER_LIMIT);

		return false;
	}
}
