using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class APIRequest
{
	/// <summary>
	/// Each member's integer value indexes s_aStrRequestLabel, so members are paired with labels
	/// purely by position; inserting, removing or reordering a member here without the same change
	/// in the label table moves every later id onto the wrong label.
	/// </summary>
	public enum REQUEST_ID
	{
		TEST,								// モック用
		ADD_PLAY_TIME,						// プレイタイムを送信

		// マスターデータ取得
		MASTER_GET_LOGIN_BONUS,				// ログインボーナスマスター
		MASTER_GET_LOGIN_BONUS_REWARD,		// ログインボーナス報酬マスター
		MASTER_GET_ASSET_CATEGORY,			// アイテムカテゴリマスター
		MASTER_GET_MARQUEE,					// お知らせマスター
		MASTER_GET_MONSTER,					// モンスターマスター
		MASTER_GET_MONSTER_AUTO_SKILL,		// 自動スキルマスター
		MASTER_GET_MONSTER_ACTION_SKILL,	// アクティブスキルマスター
		MASTER_GET_MONSTER_EVOLUTION,		// モンスター進化コストマスター
		MASTER_GET_MONSTER_EVOLUTION_ULTIMATE,	// モンスター究極進化コストマスター
		MASTER_GET_MONSTER_EXPERIENCE,		// モンスター経験値マスター
		MASTER_GET_MONSTER_SCALE,			// モンスタースケールマスター
		MASTER_GET_MONSTER_PUZZLE_SKILL,	// ぱずモンスキルマスター
		MASTER_GET_SHAKE_MONSTER_QUEST,		// シェイクモンスタークエスト出現情報マスター
		MASTER_GET_USER_ENHANCE,			// レベル強化マスター
		MASTER_GET_USER_EXPERIENCE,			// ユーザー経験値マスター
		MASTER_GET_WORLD_STAR,				// スターイベントマスター
		MASTER_GET_WORLD,					// ワールドマスター
		MASTER_GET_WORLD_AREA,				// エリアマスター
		MASTER_GET_WORLD_STAGE,				// ステージマスター
		MASTER_GET_WORLD_DUNGEON,			// ダンジョンマスター
		MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE,	// ダンジョンフロアメッセージマスター
		MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD,	// エンドレスダンジョンのランクごとの報酬マスター
		MASTER_GET_MATERIAL,			// 素材マスター
		
		// 共通リクエスト
		COMMON_GET_USER_INFO,				// ユーザー
		COMMON_GET_USER_MONSTER,			// モンスター所持情報
		COMMON_GET_USER_PARTY,				// パーティ情報
		COMMON_GET_USER_ITEM,				// アイテム所持情報
		COMMON_WORLD_GET_STATUS,			// ようこそ画面のステータス情報を取得
		COMMON_WORLD_GET_DUNGEON_INFO,		// ダンジョン情報取得
		COMMON_WORLD_GET_DAILY_DUNGEON_INFO,	// 曜日ダンジョン情報取得
		COMMON_WORLD_GET_EVENT_DUNGEON_INFO,// イベントダンジョン情報取得
		COMMON_WORLD_GET_STAR_REWARD_LIST,	// スターイベント報酬情報
		COMMON_FRIEND_GET_LIST,				// ともだち一覧
		COMMON_FRIEND_GET_LIST_REQUEST,		// ともだちリクエスト一覧
		COMMON_FRIEND_GET_LIST_REQUESTED,	// ともだち申請一覧
		COMMON_FRIEND_GET_STATUS,			// ともだち情報基礎情報
		COMMON_PVP_GET_STATUS,				// コロシアム情報基礎情報
		COMMON_PVP_GET_FLOOR,				// コロシアム希望のフロア番号
		COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO,	// エンドレスダンジョン情報取得
		COMMON_GET_USER_ENDLESS_PARTY,		// エンドレスダンジョン用のパーティ情報取得
		COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY,	// ランクマッチ用のパーティ情報取得
		COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO,	// ゲリラダンジョン情報取得

		LOGIN,								// ログイン
		GET_MY_PAGE_STATUS,					// マイページ　　　　情報取得
		SET_USER_PARTY,						// パーティ　　　　　設定

		SET_USER_NAME,						//ユーザー名の変更
		CONSUME_USER_ITEM,					//道具の使用

		GET_ASSET_BUNDLE_INFO,				// アセットバンドルリスト取得
		GET_INFORMATION_LIST,				// お知らせリスト取得

		GET_PRESENT_LIST,					// プレゼント      一覧取得
		RECIEVE_PRESENT,					// プレゼント　　　受け取り
		GET_ALBUM_PRESENT_LIST,				// 図鑑報酬        一覧取得
		RECIEVE_ALBUM_PRESENT,				// 図鑑報酬　　　　受け取り
		
		GET_MASTER_DATA_INFO,				// マスタ情報取得

		SET_OPTION,							// オプション設定

		RECOVER_STAMINA_ALL,				// 全スタミナ回復している瞬間

		GET_TRANSFER_CODE,					// 引き継ぎコード取得
		SEND_TRANSFER_CODE,					// 引き継ぎコード送信

		SEND_PRE_REGISTER_CODE,				// 事前登録コード送信
		
		GET_HELP_LIST,						// ヘルプページ取得
		GET_COMPASS_SUPPORT_URL,			// サポートURL取得
		
		GET_STAR_PIECE_INFO,				// スターイベントのお知らせなどの情報を取得

		GET_MARQUEE,						// お知らせマスタの取得

		SET_USER_ENDLESS_PARTY,				// エンドレスダンジョン用のパーティ設定

// monster
		MONSTER_SET_FAVORITE,
		MONSTER_SELL,
		MONSTER_GET_ALBUM,
		MONSTER_POWER_UP,
		MONSTER_EVOLUTION,
		MONSTER_FUSION,
		MONSTER_GET_DROP_INFO,
		MONSTER_SKILL_POWER_UP,

// pvp
		PVP_SET_FLOOR,						// PVP　　　　　　　　希望フロア情報設定
		PVP_SEARCH_MATCHING,				// PVP　　　　　　　　マッチング系探索
		PVP_SEARCH_SHAKE,					// PVP　　　　　　　　ゆらし系探索
		PVP_START_BATTLE,					// PVP　　　　　　　　戦闘開始
		PVP_START_FRIEND_BATTLE,			// PVP　　　　　　　　継続戦闘開始/リベンジ戦闘開始
		PVP_END_BATTLE,						// PVP　　　　　　　　戦闘終了
		PVP_END_FRIEND_BATTLE,				// PVP         　　　最後の戦闘終了
		PVP_GET_HISTORY,					// PVP                履歴	取得
		PVP_GET_RANKING,					// PVP                ランキング	

// shakeMonster
		SHAKE_MONSTER_UPDATE_GPS,			// SHAKE_MONSTER	  位置情報登録
		SHAKE_MONSTER_GET_LIST,				// SHAKE_MONSTER	  モンスター情報取得
		SHAKE_MONSTER_REQUEST,				// SHAKE_MONSTER	  ゆらし開始
		SHAKE_MONSTER_EXE,					// SHAKE_MONSTER	  たたかう
		SHAKE_MONSTER_GET_MONSTER_HISTORY,		// SHAKE_MONSTER  捕獲モンスター履歴
		SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL,		// SHAKE_MONSTER  捕獲モンスター履歴詳細
		SHAKE_MONSTER_GET_USER_HISTORY,		// SHAKE_MONSTER 	  つかまえたひと履歴	取得
		SHAKE_MONSTER_GET_TOP_INFO,			// SHAKE_MONSTER 	  TOP情報取得	取得
		SHAKE_MONSTER_GET_ALBUM,			// SHAKE_MONSTER 	  図鑑情報取得	取得
		SHAKE_MONSTER_GET_REWARD_LIST, 		// SHAKE_MONSTER 	  受け取り可能報酬リスト取得
		SHAKE_MONSTER_CANCEL,				// SHAKE_MONSTER	  ゆらし失敗
// world
		WORLD_START_DUNGEON,				// 				　  冒険スタート
		WORLD_END_DUNGEON,					// 				　  冒険開始 終了
		WORLD_GET_FELLOW_LIST,				// 				　  冒険仲間取得
		WORLD_GET_RANKING_LIST,				// 				　  ランキング取得
		WORLD_GET_MONSTER_RANKING_LIST,		// 				　  仲間モンスター候補ランキング取得
		WORLD_CONTINUE_DUNGEON,				// 				    戦闘続行
		WORLD_RECIEVE_STAR_REWARD,			// 				    スターイベント報酬を受け取る
		WORLD_RESUME_DUNGEON,				// 				    冒険再開
		WORLD_START_EVENT_DUNGEON,			// 				    イベントダンジョンの開始
		WORLD_END_EVENT_DUNGEON,			// 				    イベントダンジョンの終了
		WORLD_START_ENDLESS_DUNGEON,		// 				    エンドレスダンジョンの開始
		WORLD_END_ENDLESS_DUNGEON,			// 				    エンドレスダンジョンの終了
		WORLD_GET_ENDLESS_RANKING_LIST,		// 				　  エンドレスランキング取得
		WORLD_GET_ENDLESS_HISTORY_LIST,		// 				　  エンドレスダンジョン履歴取得
		WORLD_START_ADVENT_DUNGEON,			// 				    近場冒険スタート
		WORLD_END_ADVENT_DUNGEON,			// 				    近場冒険終了
		WORLD_START_GUERRILLA_DUNGEON,		// 				    ゲリラ冒険スタート
		WORLD_END_GUERRILLA_DUNGEON,		// 				    ゲリラ冒険終了
		WORLD_GET_MULTI_INFO,				// 					マルチ情報取得
		WORLD_START_MULTI_DUNGEON,			// 				    マルチユーザーのダンジョン開始
		WORLD_GET_MULTI_INFO_FROM_RETRY,	// 					マルチ募集再入時の情報取得

		GACHA_GET_LIST,						// ガチャ　情報取得
		GACHA_PLAY,							// ガチャ　引く
		GACHA_GET_HISTORY_LIST,				// ガチャ履歴取得
// friend
		FRIEND_REQUEST,						// フレンドリクエスト
		FRIEND_RESPONSE,					// フレンドレスポンス
		FRIEND_CANCEL_REQUEST,				// フレンドリクエストキャンセル
		FRIEND_REMOVE,						// フレンドリムーブ
		FRIEND_SEARCH_BY_ID,				// IDで探す
		FRIEND_SEARCH_BY_SHAKE,				// ゆらしで探す
		FRIEND_SEARCH_BY_AUTO,				// おまかせで探す
		FRIEND_SHAKE_SELECT_USER,			// ゆらしたユーザーから選択する
		FRIEND_SHAKE_CANCEL,				// ゆらしを止める
		FRIEND_SHAKE_WAIT_RESULT,			// 結果を見にいったときに既に完了していたときに実行

//shop
		SHOP_GET_LIST,								
		SHOP_EXCHANGE,
		SHOP_PURCHASE_FOR_DEBUG,					
		SHOP_CHECK_AGE,

//profile
		PROFILE_GET_TOP,					
		PROFILE_SET_MESSAGE,				
		PROFILE_SEND_COMMENT,				
		PROFILE_SET_FAVORITE_FRIEND,				
		PROFILE_REMOVE_COMMENT,				
		PROFILE_SET_LEADER_MONSTER,
		PROFILE_GET_PLAY_DATA,
		PROFILE_GET_FAVORITE_LIST,
		PROFILE_GET_COMMENT_LIST,
		PROFILE_GET_FAVORITE_MONSTER_LIST,
		PROFILE_SET_FAVORITE_MONSTER_LIST,

// tutorial
		TUTORIAL_SET_STEP,					
		TUTORIAL_END,			
		TUTORIAL_WORLD_START_DUNGEON,		
		TUTORIAL_WORLD_END_DUNGEON,
		TUTORIAL_WORLD_GET_FELLOW_LIST,

// colosseum
		COLOSSEUM_GET_INFO,					
		COLOSSEUM_LEAGUE_GET_INFO,			
		COLOSSEUM_LEAGUE_GET_HISTORY,		
		COLOSSEUM_LEAGUE_REPLAY,			
		COLOSSEUM_LEAGUE_SET_PARTY,			
		COLOSSEUM_LEAGUE_SEARCH_BY_AUTO,	
		COLOSSEUM_LEAGUE_SELECT_USER,		
		COLOSSEUM_LEAGUE_RECOVER_BP_ALL,	
		COLOSSEUM_LEAGUE_START,
		COLOSSEUM_LEAGUE_REVENGE,
		COLOSSEUM_LEAGUE_REVENGE_MATCHING,
		COLOSSEUM_LEAGUE_GET_RANKING_LIST,
		COLOSSEUM_LEAGUE_GET_RANKING_DECK,

// mission
		MISSION_GET_PANEL_MISSION_INFO,	
		MISSION_GET_PANEL_MISSION_REWARD,	

// multi
		MULTI_CHECK_ROOM_COMMENT,	
		MULTI_GET_ITEM_INFO,
		MULTI_EXCHANGE_ITEM,	
		MULTI_GET_ROOM_LIST,
		MULTI_DEBUG_ADD_ITEM,

// debug
		DEBUG_SYNC,

		/// <summary>
		/// NONE is the last member and the label table has no entry for it, so passing NONE to
		/// GetRequestLabel or SetRequestId indexes past the end of the array and throws
		/// IndexOutOfRangeException.
		/// </summary>
		NONE,
	}
	/// <summary>
	/// Lifecycle: NONE after construction or Reset, READY after SetRequestId, CONNECT after
	/// CheckThenStartRequest, then SUCCESS or ERROR from FinishRequest; LOCAL, SetSuccessForLocal
	/// and SetErrorForPrecheck set a status directly without any connection.
	/// </summary>
	public enum STATUS
	{
		NONE,
		READY,
		CONNECT,
		SUCCESS,
		ERROR,
		LOCAL,
	}

	/// <summary>
	/// Created by CheckThenStartRequest and read later for the error state and the response text;
	/// Reset only drops the reference.
	/// </summary>
	private WWW m_oWWW;
	private STATUS m_eStatus;
	/// <summary>
	/// Set by SetTimeOut; FinishRequest tests it before touching m_oWWW, because by then the WWW
	/// has been disposed.
	/// </summary>
	private bool m_bTimeOut;
	/// <summary>
	/// The queued batch: each key is a request label, each value holds that call's parameters
	/// already serialized as comma-separated "key":value pairs without braces. Because it is a
	/// Dictionary, queuing the same label twice before Reset throws ArgumentException.
	/// </summary>
	private Dictionary<string, string> m_oDictRequest;
	/// <summary>
	/// Parameters collected for the next SetRequestId, each value already a JSON fragment (quoted
	/// string, number, or array or object text); adding a key that is already present throws
	/// ArgumentException.
	/// </summary>
	private Dictionary<string, string> m_oDictRequestParam;
	private bool m_bSuccessPrevRequestResult;
	/// <summary>
	/// Static, so one counter is shared by every instance; it is sent as apiSequenceId and advanced
	/// by SetIsSuccess only after a success.
	/// </summary>
	private static int m_nApiSequenceId;

	public APIRequest()
	{
		m_oDictRequest = new Dictionary<string, string>();
		m_oDictRequestParam = new Dictionary<string, string>();
		Reset();
		// Because the counter is static, constructing any new APIRequest resets the sequence to 1
		// for all instances.
		m_nApiSequenceId = 1;
		m_bSuccessPrevRequestResult = true;
	}

	// リクエストに区別ID
	// 上から順にREQUEST_IDのenumの通し番号と合わせる必要があります。
	// 新規追加したものは番号に注意しながら番号を振ってください。
	private static string[] s_aStrRequestLabel =
	{
		"090007",		// TEST
		"020009",		// ADD_PLAY_TIME

		"990001",		// MASTER_GET_LOGIN_BONUS
		"990002",		// MASTER_GET_LOGIN_BONUS_REWARD
		"990003",		// MASTER_GET_ASSET_CATEGORY
		"990004",		// MASTER_GET_MARQUEE
		"990101",		// MASTER_GET_MONSTER
		"990102",		// MASTER_GET_MONSTER_AUTO_SKILL
		"990103",		// MASTER_GET_MONSTER_ACTION_SKILL
		"990104",		// MASTER_GET_MONSTER_EVOLUTION
		"990105",		// MASTER_GET_MONSTER_EVOLUTION_ULTIMATE
		"990106",		// MASTER_GET_MONSTER_EXPERIENCE
		"990107",		// MASTER_GET_MONSTER_SCALE
		"990108",		// MASTER_GET_MONSTER_PUZZLE_SKILL
		"990117",		// MASTER_GET_SHAKE_MONSTER_QUEST
		"990201",		// MASTER_GET_USER_ENHANCE
		"990202",		// MASTER_GET_USER_EXPERIENCE
		"990901",		// MASTER_GET_WORLD_STAR
		"990902",		// MASTER_GET_WORLD
		"990903",		// MASTER_GET_WORLD_AREA
		"990904",		// MASTER_GET_WORLD_STAGE
		"990905",		// MASTER_GET_WORLD_DUNGEON
		"990906",		// MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE
		"990907",		// MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD
		"990908",		// MASTER_GET_MATERIAL
		"020001",		// COMMON_GET_USER_INFO
		"020101",		// COMMON_GET_USER_MONSTER
		"010401",		// COMMON_GET_USER_PARTY
		"040001",		// COMMON_GET_USER_ITEM
		"090001",		// COMMON_WORLD_GET_STATUS
		"090009",		// COMMON_WORLD_GET_DUNGEON_INFO
		"090007",		// COMMON_WORLD_GET_DAILY_DUNGEON_INFO
		"090101",		// COMMON_WORLD_GET_EVENT_DUNGEON_INFO
		"090010",		// COMMON_WORLD_GET_STAR_REWARD_LIST
		"030001",		// COMMON_FRIEND_GET_LIST
		"030002",		// COMMON_FRIEND_GET_LIST_REQUEST
		"030003",		// COMMON_FRIEND_GET_LIST_REQUESTED
		"030004",		// COMMON_FRIEND_GET_STATUS
		"080002",		// COMMON_PVP_GET_STATUS
		"080003",		// COMMON_PVP_GET_FLOOR
		"090201",		// COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO
		"090204",		// COMMON_GET_USER_ENDLESS_PARTY
		"080104",		// COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY
		"090401",		// COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO
		"000001",		// LOGIN
		"000002",		// GET_MY_PAGE_STATUS
		"010402",		// SET_USER_PARTY

		"020003",		// SET_USER_NAME
		"040002",		// CONSUME_USER_ITEM

		"000005",		// GET_ASSET_BUNDLE_INFO
		"900001",		// GET_INFORMATION_LIST

		"070001",		// GET_PRESENT_LIST
		"070002",		// RECIEVE_PRESENT
		"010102"  ,		// GET_ALBUM_PRESENT_LIST
		"010103"  ,		// RECIEVE_ALBUM_PRESENT
		
		"000004",		// GET_MASTER_DATA_INFO

		"020301",		// SET_OPTION

		"020012",		// RECOVER_STAMINA_ALL
		"000102",		// GET_TRANSFER_CODE
		"000103",		// SEND_TRANSFER_CODE
		
		"020302",		// SEND_PRE_REGISTER_CODE

		"130001",		// GET_HELP_LIST
		"000301",		// GET_COMPASS_SUPPORT_URL
		"130002",		// GET_STAR_PIECE_INFO
		"000006",		// GET_MARQUEE

		"090205",		// SET_USER_ENDLESS_PARTY

// monster
		"010001",		// MONSTER_SET_FAVORITE
		"010002",		// MONSTER_SELL
		"010101",		// モンスター図鑑
		"010201",		// モンスターのちからアップ
		"010301",		// モンスター進化
		"010302",		// MONSTER_FUSION
		"010303",		// MONSTER_GET_DROP_INFO
		"010202",		// MONSTER_SKILL_POWER_UP
		"080101",		// PVP                希望フロア情報設定	命令
		"080202",		// PVP                マッチング系探索	命令
		"080203",		// PVP                ゆらし系探索	命令
		"080301",		// PVP                戦闘開始	命令
		"080302",		// PVP                継続戦闘開始	命令
		"080401",		// PVP                戦闘終了	命令
		"080402",		// PVP                最後の戦闘終了	命令
		"080501",		// PVP                履歴	取得
		"080601",		// PVP                ランキング	

		"010501",		// SHAKE_MONSTER	位置情報登録
		"010502",		// 	                モンスター情報取得
		"010503",		// 	                ゆらし開始
		"010504",		// 	                たたかう
		"010505",		// 	                捕獲モンスター履歴情報取得
		"010506",		// 					捕獲モンスター履歴詳細情報取得
		"010508",		// 	                つかまえたひと履歴	取得
		"010509",		// 	                TOP情報取得
		"010510",		// 	                図鑑情報取得
		"010511",		// 	                受け取り可能報酬情報取得
		"010512",		// 	                ゆらし失敗

		"090002",		// WORLD_START_DUNGEON	命令
		"090003",		// WORLD_END_DUNGEON	開始	終了	
		"090004",		// WORLD_GET_FELLOW_LIST	冒険仲間取得	
		"090005",		// WORLD_GET_RANKING_LIST	ランキング取得	
		"090006",		// WORLD_GET_MONSTER_RANKING_LIST	仲間モンスター候補ランキング取得	
		"090008",		// WORLD_CONTINUE_DUNGEON				戦闘続行
		"090011",		// WORLD_RECIEVE_STAR_REWARD			スターイベント報酬受け取り
		"090012",		// WORLD_RESUME_DUNGEON					冒険再開
		"090102",		// WORLD_START_EVENT_DUNGEON			イベントダンジョン開始
		"090103",		// WORLD_END_EVENT_DUNGEON				イベントダンジョン終了
		"090202",		// WORLD_START_ENDLESS_DUNGEON			エンドレスダンジョン開始
		"090203",		// WORLD_END_ENDLESS_DUNGEON			エンドレスダンジョン終了
		"090206",		// WORLD_GET_ENDLESS_RANKING_LIST		エンドレスランキング取得
		"090207",		// WORLD_GET_ENDLESS_HISTORY_LIST		エンドレスダンジョン履歴取得
		"090302",		// WORLD_START_ADVENT_DUNGEON			近場冒険開始
		"090303",		// WORLD_END_ADVENT_DUNGEON				近場冒険終了
		"090402",		// WORLD_START_GUERRILLA_DUNGEON		ゲリラ冒険開始
		"090403",		// WORLD_END_GUERRILLA_DUNGEON			ゲリラ冒険終了
		"090601",		// WORLD_GET_MULTI_INFO					マルチ情報取得
		"090602",		// WORLD_START_MULTI_DUNGEON			マルチダンジョン開始
		"090603",		// WORLD_GET_MULTI_INFO_FROM_RETRY		マルチ募集再入時の情報取得

		"050001",		// GACHA_GET_LIST	リスト取得
		"050002",		// GACHA_PLAY		ガチャを引く
		"050003",		// GACHA_GET_HISTORY_LIST	リスト取得

// friend
		"030101",		// FRIEND_REQUEST,						// フレンドリクエスト
		"030102",		// FRIEND_RESPONSE,						// フレンドレスポンス
		"030103",		// FRIEND_CANCEL_REQUEST,				// フレンドリクエストキャンセル
		"030104",		// FRIEND_REMOVE,						// フレンドリムーブ
		"030201",		// FRIEND_SEARCH_BY_ID,					// IDで探す
		"030202",		// FRIEND_SEARCH_BY_SHAKE,				// ゆらしで探す
		"030203",		// FRIEND_SEARCH_BY_AUTO,				// おまかせで探す
		"030105",		// FRIEND_SHAKE_SELECT_USER,			// ゆらしたユーザーから選択する
		"030106",		// FRIEND_SHAKE_CANCEL,					// ゆらしを止める
		"030107",		// FRIEND_SHAKE_WAIT_RESULT,			// 結果を見たに行けなかったので監視	

// shop
		"060001",		// SHOP_GET_LIST,								
		"060201",		// SHOP_EXCHANGE,
		"060301",		// SHOP_PURCHASE_FOR_DEBUG,					
		"060110",		// SHOP_CHECK_AGE,
	
// profile
		"020002",		// PROFILE_GET_TOP,					
		"020004",		// PROFILE_SET_MESSAGE,				
		"020005",		// PROFILE_SEND_COMMENT,				
		"020006",		// PROFILE_SET_FAVORITE_FRIEND,				
		"020011",		// PROFILE_REMOVE_COMMENT,
		"020007",		// PROFILE_SET_LEADER_MONSTER,
		"020008",		// PROFILE_GET_PLAY_DATA,
		"020010",		// PROFILE_GET_FAVORITE_LIST,
		"020013",		// PROFILE_GET_COMMENT_LIST,
		"020010",		// PROFILE_GET_FAVORITE_MONSTER_LIST,
		"020006",		// PROFILE_SET_FAVORITE_MONSTER_LIST,

// tutorial
		"910001",		// TUTORIAL_SET_STEP,					
		"910002",		// TUTORIAL_END,						
		"910003",		// TUTORIAL_WORLD_START_DUNGEON,		
		"910004",		// TUTORIAL_WORLD_END_DUNGEON,
		"910005",		// TUTORIAL_WORLD_GET_FELLOW_LIST
		
// colosseum
		"080001",		// COLOSSEUM_GET_INFO,					
		"080101",		// COLOSSEUM_LEAGUE_GET_INFO,			
		"080102",		// COLOSSEUM_LEAGUE_GET_HISTORY,		
		"080103",		// COLOSSEUM_LEAGUE_REPLAY,				
		"080105",		// COLOSSEUM_LEAGUE_SET_PARTY,			
		"080106",		// COLOSSEUM_LEAGUE_SEARCH_BY_AUTO,		
		"080107",		// COLOSSEUM_LEAGUE_SELECT_USER,		
		"080108",		// COLOSSEUM_LEAGUE_RECOVER_BP_ALL,		
		"080109",		// COLOSSEUM_LEAGUE_START,
		"080110",		// COLOSSEUM_LEAGUE_REVENGE,
		"080111",		// COLOSSEUM_LEAGUE_REVENGE_MATCHING
		"080112",		// COLOSSEUM_LEAGUE_GET_RANKING_LIST
		"080113",		// COLOSSEUM_LEAGUE_GET_RANKING_DECK

// mission
		"110101",		// GET_PANEL_MISSION_INFO
		"110102",		// GET_PANEL_MISSION_REWARD

// multi
		"120110",		// MULTI_CHECK_ROOM_COMMENT	
		"120301",		// MULTI_GET_ITEM_INFO
		"120302",		// MULTI_EXCHANGE_ITEM	
		"120401",		// MULTI_GET_ROOM_LIST
		"120399",		// MULTI_DEBUG_ADD_ITEM
		
// debug
		"009901",		// DEBUG_SYNC
	};
	/// <summary>
	/// Looks up the label by the enum's integer value; for example, TEST (0) gives the first entry
	/// and ADD_PLAY_TIME (1) gives the second.
	/// </summary>
	public static string GetRequestLabel( REQUEST_ID id ){
		return s_aStrRequestLabel[(int)id];
	}

	// APIRequestに特別に対応を追加しているマスター一覧。
	// 一覧系はcache_ver対応（= 本体で最新チェックする＝ネットワーク負担を軽くするためサーバ側から削除は渡さない）
	// 個別系は変更されているかをサーバに判定してもらう
	public static bool IsManagedMasterRequest( REQUEST_ID id ){
		// cache_ver化する場合は、ここにenum追加
		if( id == REQUEST_ID.MASTER_GET_MONSTER )				return true;
		if( id == REQUEST_ID.MASTER_GET_MONSTER_SCALE )			return true;
		if( id == REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL )	return true;
		if( id == REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL )	return true;
		if( id == REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE )	return true;
		if( id == REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION )		return true;
		if( id == REQUEST_ID.MASTER_GET_USER_ENHANCE )			return true;
		if( id == REQUEST_ID.MASTER_GET_USER_EXPERIENCE )		return true;
		if( id == REQUEST_ID.MASTER_GET_WORLD_DUNGEON )			return true;
		return false;
	}
	/// <summary>
	/// Checks the same nine masters as the REQUEST_ID overload, but compares label text, so a label
	/// held as a plain string can be classified. MasterJsonKey and MasterTableName return non-null
	/// for exactly these nine labels, so a master added to this group also needs an entry in both
	/// mappers and in the enum overload.
	/// </summary>
	public static bool IsManagedMasterRequest( string id ){
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER ) )			return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_SCALE ) )		return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL ) )	return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL ) ) return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE ) )	return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION ) )	return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_ENHANCE ) )		return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_EXPERIENCE ) )	return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_DUNGEON ) )		return true;
		return false;
	}

	// 古い方式を使っているマスター一覧
	public static bool IsUnmanagedMasterRequest( string id ){
		// Covers the other fourteen MASTER_ ids. Together with the nine managed ones, every
		// MASTER_ member falls in exactly one of the two groups, and a non-master label returns
		// false from both checks.
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_LOGIN_BONUS ) )				return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_LOGIN_BONUS_REWARD ) )			return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_ASSET_CATEGORY ) )				return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MARQUEE ) )					return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE ) )	return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_SHAKE_MONSTER_QUEST ) )		return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_STAR ) )					return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD ) )						return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_AREA ) )					return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_STAGE ) )				return true;		
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE ) )	return true;	
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD ) )return true;
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MATERIAL ) )					return true;		
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_PUZZLE_SKILL ) )		return true;	
		return false;
	}
	
	public static string MasterJsonKey( string id ){
		// Maps a managed master's label to its JSON key. Any label outside the nine managed
		// masters, unmanaged master labels included, returns null, so callers must handle null.
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER ) )					return "monsterM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_SCALE ) )				return "monsterScaleM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL ) )			return "monsterAutoSkillM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL ) )		return "monsterActionSkillM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE ) )			return "monsterExperienceM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION ) )			return "monsterEvolutionM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_ENHANCE ) )				return "userEnhanceM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_EXPERIENCE ) )			return "userExperienceM";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_DUNGEON ) )				return "worldDungeonM";
		return null;
	}
	
	public static string MasterTableName( string id ){
		// Uses the same nine labels as MasterJsonKey, mapped to snake_case table names; for
		// example, the MASTER_GET_MONSTER label gives monster_m, and any other label gives null.
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER ) )					return "monster_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_SCALE ) )				return "monster_scale_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL ) )			return "monster_auto_skill_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL ) )		return "monster_action_skill_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE ) )			return "monster_experience_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION ) )			return "monster_evolution_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_ENHANCE ) )				return "user_enhance_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_USER_EXPERIENCE ) )			return "user_experience_m";
		if( id == GetRequestLabel( REQUEST_ID.MASTER_GET_WORLD_DUNGEON ) )				return "world_dungeon_m";
		return null;
	}

	public void Reset()
	{
		// Returns the object to its initial state for reuse: status NONE, no connection, no
		// timeout, and no queued calls or pending parameters. The static sequence id and the
		// previous-result flag are left unchanged.
		m_eStatus = STATUS.NONE;
		m_oWWW = null;
		m_bTimeOut = false;
		m_oDictRequest.Clear();
		m_oDictRequestParam.Clear();
	}

	// リクエストに渡すパラメータを追加
	// key		パラメータを識別するkey
	// strVal	値
	public void AddRequestParam( string key, string strValue )
	{
		// A null value is sent as an empty JSON string, so the server cannot tell null from "".
		if( strValue == null ){
			strValue = string.Empty;
		}

		// 半角の"を" に変換
		strValue = Misc.EncodeForJsonString( strValue );
		// The escaped value is wrapped in double quotes here; for example, key name with value abc
		// is later emitted as "name":"abc".
		m_oDictRequestParam.Add( key, "\"" + strValue + "\"" );
	}

	// key		パラメータを識別するkey
	// val		値
	public void AddRequestParam( string key, int val )
	{
		// Numbers are stored unquoted, so key lv with value 5 is emitted as "lv":5.
		m_oDictRequestParam.Add( key, val.ToString() );
	}

	// key		パラメータを識別するkey
	// val		値
	// prec		小数点第何位まで利用するか
	public void AddRequestParam( string key, float val, int prec )
	{
		// A prec above zero fixes the number of decimals; for example, 3.14159f with prec 2 gives
		// 3.14 and 1.5f with prec 3 gives 1.500. Zero or a negative prec falls back to default
		// float formatting, so 1.5f with prec 0 stays 1.5 rather than becoming 2. Both branches
		// use the current culture's number format.
		if( prec > 0 ){
			string format = "{0:F"+prec+"}";
			m_oDictRequestParam.Add( key, string.Format( format, val ));
		}else{
			m_oDictRequestParam.Add( key, val.ToString() );
		}
	}

	// key		パラメータを識別するkey
	// val		値
	public void AddRequestParam( string key, int[] aVal )
	{
		// The array is stored as a JSON array literal; for example, {1,2,3} becomes [1,2,3].
		string strVal = GetString( aVal );
		m_oDictRequestParam.Add( key, strVal );
	}
	// key		パラメータを識別するkey
	// val		値
	public void AddRequestParam( string key, int[][] aaVal )
	{
		// Nested arrays become nested JSON arrays; for example, {{1,2},{3}} becomes [[1,2],[3]].
		string strVal = GetString( aaVal );
		m_oDictRequestParam.Add( key, strVal );
	}

	// key		パラメータを識別するkey
	// val		値
	public void AddRequestParam( string key, APIRequestItem item )
	{
		// The item's ToJson text is stored as it is, so the subclass decides the JSON shape of the
		// value.
		string strVal = item.ToJson();
		m_oDictRequestParam.Add( key, strVal );
	}

	// key		パラメータを識別するkey
	// val		値
	public void AddRequestParam( string key, APIRequestItem[] aItem )
	{
		// Each element's ToJson output becomes one entry of a JSON array.
		string strVal = GetString( aItem );
		m_oDictRequestParam.Add( key, strVal );
	}

	// int[] から JSON形式の配列に変換
	public static string GetString( int[] aVal )
	{
		// Each element is appended with a trailing comma, and the last comma is then cut. An empty
		// array leaves the string empty, skips the cut and yields []. A null array throws on
		// Length.
		string str = string.Empty;
		for( int i = 0; i < aVal.Length; i++ ){
			str += aVal[i] + ",";
		}
		if( str.Length > 0 ){
			str = str.Substring( 0, str.Length - 1 );
		}
		str = "[" + str + "]";
		return str;
	}

	// int[][] から JSON形式の配列に変換
	public static string GetString( int[][] aaVal )
	{
		// Reuses the one-dimensional GetString for each row. An empty outer array yields [], and
		// an empty row yields [] inside the result; for example, {{},{4}} becomes [[],[4]].
		string str = string.Empty;
		for( int i = 0; i < aaVal.Length; i++ ){
			str += GetString( aaVal[i] ) + ",";
		}
		if( str.Length > 0 ){
			str = str.Substring( 0, str.Length - 1 );
		}
		str = "[" + str + "]";
		return str;
	}
	
	// APIRequestItem[] から JSON形式の配列に変換
	public string GetString( APIRequestItem[] aItem )
	{
		// Builds the array the same way as the int overloads, but as an instance method, joining
		// each item's ToJson output with commas.
		string str = string.Empty;
		for( int i = 0; i < aItem.Length; i++ ){
			str += aItem[i].ToJson() + ",";
		}
		if( str.Length > 0 ){
			str = str.Substring( 0, str.Length - 1 );
		}
		str = "[" + str + "]";
		return str;
	}

	// Dictionary<string,string>1つのリクエストパラメータ分(注意：名前から駆けられるのが配列に入ったJSONなので、呼び出す用途はない)
	public string GetString( Dictionary<string,string> dict )
	{
		// Produces the inside of a JSON object without braces; for example, entries a→1 and b→"x"
		// give "a":1,"b":"x". Values are inserted verbatim, which is why AddRequestParam stores
		// them pre-quoted. An empty dictionary yields an empty string. SetRequestId uses this to
		// serialize one call's pending parameters.
		string str = string.Empty;
		int num = dict.Count;
		foreach( KeyValuePair<string,string> pair in dict ){
			str += "\"" + pair.Key + "\":" + pair.Value + ",";
		}
		if( str.Length > 0 ){
			str = str.Substring( 0, str.Length - 1 );
		}
		return str;
	}

	// Dictionary<string,string>複数のリクエストパラメータ全部をレジストした場合に、パケットに付けるjson文字列
	public string GetJsonString( Dictionary<string,string> dict )
	{
		// Wraps each queued call in braces under its label, and the whole batch in one outer
		// object; for example, 000001→"a":1 becomes {"000001":{"a":1}}, and an empty batch becomes
		// {}.
		string str = string.Empty;
		string name;
		int num = dict.Count;
		foreach( KeyValuePair<string,string> pair in dict ){
			name = pair.Key;
			// A key containing a dot is sent under the text before its first dot, so 090002.1 is
			// sent as 090002. Keys added by SetRequestId are plain labels and pass through
			// unchanged.
			if(name.IndexOf('.')>=0){
				name = name.Substring(0,name.IndexOf('.'));
			}else{
				name = pair.Key;
			}
			str += "\"" + name + "\":{" + pair.Value + "},";
		}
		if( str.Length > 0 ){
			str = str.Substring( 0, str.Length - 1 );
		}
		str = "{" + str + "}";
		return str;
	}

	// リクエストIDの設定(リクエスト本体生成)
	// requestId		REQUEST_ID
	public void SetRequestId( REQUEST_ID requestId )
	{
		// Call this after the AddRequestParam calls for this id. It moves all pending parameters
		// under the id's label, clears them and marks the request READY; for example,
		// AddRequestParam("x",1) followed by SetRequestId(LOGIN) stores 000001→"x":1. Another call
		// with a different id appends a second call to the batch. Parameters added after the last
		// call are not sent.
		string strRequestLabel = s_aStrRequestLabel[(int)requestId];
		m_oDictRequest.Add( strRequestLabel, GetString( m_oDictRequestParam ) );
		m_oDictRequestParam.Clear();
		m_eStatus = STATUS.READY;
	}

	public STATUS GetStatus(){
		return m_eStatus;
	}
	/// <summary>
	/// True for every status except NONE, that is, once any status setter has run since the last
	/// Reset.
	/// </summary>
	public bool IsValid()
	{
		return ( m_eStatus != STATUS.NONE );
	}
	public bool IsReady()
	{
		return ( m_eStatus == STATUS.READY );
	}
	public bool IsConnect()
	{
		return ( m_eStatus == STATUS.CONNECT );
	}
	public bool IsSuccess()
	{
		return ( m_eStatus == STATUS.SUCCESS );
	}
	public bool IsError()
	{
		return ( m_eStatus == STATUS.ERROR );
	}
	/// <summary>
	/// Independent of the status: it stays true after FinishRequest has turned the timeout into
	/// ERROR, until Reset clears it.
	/// </summary>
	public bool IsTimeOut()
	{
		return m_bTimeOut;
	}
	/// <summary>
	/// A LOCAL request is never sent, because CheckThenStartRequest accepts only READY.
	/// </summary>
	public void SetLocal()
	{
		m_eStatus = STATUS.LOCAL;
	}
	/// <summary>
	/// These two set a final status without any connection, so GetResponseText returns null
	/// afterwards unless a WWW already exists.
	/// </summary>
	public void SetSuccessForLocal()
	{
		m_eStatus = STATUS.SUCCESS;
	}
	public void SetErrorForPrecheck()
	{
		m_eStatus = STATUS.ERROR;
	}

	// リクエストを実行
	public WWW CheckThenStartRequest( bool isNoVersionCheck ){
		// Only a READY request is sent. After sending, the status is CONNECT, so a second call
		// returns null instead of sending twice; a call before SetRequestId or after SetLocal also
		// returns null.
		if( m_eStatus != STATUS.READY ){
			return null;
		}

		// ゲーム起動中は/activityは走らない、かつ常に最新ドロップをもらわないとモンスターが正常に出ない可能性がある
		if( GameManager.instance.GameScene == GameManager.GAME_SCENE.GAME_SCENE_GAME_BATTLE2 ){
			isNoVersionCheck = true;
		}

		// チュートリアル中は/activityには常にnoversioncheckでいく
		if( masterDataManager.Instance.tutorialData.IsTutorial ){
			isNoVersionCheck = true;
		}

		// The batch JSON is sent as the activityList form field, not as the raw body.
		string sendStr = GetJsonString( m_oDictRequest );
		Debug.Log("@ *API request = " + sendStr);
	
		Dictionary<string, object> headers = new Dictionary<string, object>();
		headers.Add( "json", "1" );
		headers.Add( "activityList", sendStr );
		// Exactly one of two field sets is sent: disabledVC alone when checking is off, otherwise
		// appVersion, dataVersion and assetVersion together.
		if( APIAgent.Instance.IsVersionCheckOff || isNoVersionCheck )
		{
			// かなりの強さの/activityチェック無効化
			headers.Add( "disabledVC", 1 );
		}else{
			headers.Add( "appVersion", 10902 );
			headers.Add( "dataVersion", VersionDataMgr.MasterDataVersion );
			headers.Add( "assetVersion", VersionDataMgr.AssetBundleVersion );
		}
		// The dummy maintenance type is added only when positive; zero or a negative value sends
		// no field.
		if( APIAgent.Instance.DummyMaintenanceErrorType > 0 )
		{
			headers.Add( "maintenanceType", APIAgent.Instance.DummyMaintenanceErrorType );
		}
		
		// 送信IDを付ける
		headers.Add( "apiSequenceId", m_nApiSequenceId );

		//戦闘続行時はセッションストレージIDを付加する
		string continueDungeonId = APIRequest.GetRequestLabel(APIRequest.REQUEST_ID.WORLD_CONTINUE_DUNGEON);
		if( sendStr.Contains(continueDungeonId) ){
			headers.Add( "startId", APIAgent.Instance.StartId );
		}

		// 曜日ダンジョン 曜日指定
		if( (int)APIAgent.Instance.DailyDungeonType > 0 && (int)APIAgent.Instance.DailyDungeonType < 7 ){
			headers.Add( "debugWorldWeek", (int)APIAgent.Instance.DailyDungeonType );	//DEBUG
		}

		byte[]postBytes = null;
		{
			// Every field value, string or int, is converted with ToString into a form field, and
			// the encoded form bytes become the POST body. A field must be added to headers before
			// this block to be sent.
			WWWForm postFrom = new WWWForm();
			foreach (KeyValuePair<string,object> pair in headers) {
	            postFrom.AddField(pair.Key, pair.Value.ToString());
			}
			postBytes = postFrom.data;
		}

		string url = APIAgent.Instance.ActivityPath;

		// The OAuth headers are generated from the same method, URL and field dictionary, and they
		// go into the request's HTTP headers rather than the body.
		Hashtable headersOAuth = NpOAuthController.genereateOAuthRequestHeader("POST", url, headers);

		// Constructing the WWW with a body starts the POST at once. The caller gets the handle to
		// wait on and must then call FinishRequest.
		m_oWWW = new WWW (url, postBytes, headersOAuth);
		
		m_eStatus = STATUS.CONNECT;

		return m_oWWW;
	}

	// タイムアウトチェック
	public void SetTimeOut()
	{
		// Call this only after CheckThenStartRequest has created the connection, because m_oWWW is
		// disposed without a null check. The flag is set first, so FinishRequest reports ERROR
		// without reading the disposed object.
		m_bTimeOut = true;
		m_oWWW.Dispose();
	}

	// レスポンスを待つ状態をやめる。成功/失敗を判定
	public void FinishRequest()
	{
		// The checks run in order. A dummy access error forces ERROR even for a completed
		// response. Otherwise a timeout, a missing connection, a transport error or an unfinished
		// download each give ERROR, and short-circuiting means a timed-out, disposed WWW is never
		// queried. Only a finished WWW with no error is SUCCESS, whatever the body says.
		if( APIAgent.Instance.IsDummyAccessError )
		{
			m_eStatus = STATUS.ERROR;
		}else if( m_bTimeOut || m_oWWW == null || m_oWWW.error != null || !m_oWWW.isDone ){
			m_eStatus = STATUS.ERROR;
		}else{
			m_eStatus = STATUS.SUCCESS;
		}
	}

	// レスポンスを取得
	public string GetResponseText()
	{
		// Returns the body whatever the status, so check IsSuccess first. Returns null when no
		// connection exists, for example before sending or after Reset.
		if( m_oWWW != null ) {
			return m_oWWW.text;
		}
		return null;
	}

	public void SetRequestForAsset( AssetData asset )
	{
		// Queues follow-up fetches into the current batch, based on the asset's update flags.
		// Because it calls SetRequestId, any parameters still pending are attached to the first
		// call it queues, so it belongs after the main call's SetRequestId. If the same fetch is
		// already queued, the Add throws.
		if( asset == null ){
			return;
		}
		if( asset.IsUpdateNeedForUserInfo() ){
			SetRequestId( REQUEST_ID.COMMON_GET_USER_INFO );
		}
		if( asset.IsUpdateNeedForMonsterInfo() ){
			SetRequestId( REQUEST_ID.COMMON_GET_USER_MONSTER );
		}
	}

	public void SetRequestForAssets( AssetData[] assets )
	{
		if( assets == null ){
			return;
		}
		// The flags are combined across all assets so each fetch is queued at most once; for
		// example, three assets that all need user info still add a single COMMON_GET_USER_INFO
		// call.
		bool flagForUserInfo = false;
		bool flagForMonsterInfo = false;
		for( int i = 0; i < assets.Length; i++ ){
			if( assets[i].IsUpdateNeedForUserInfo() ){
				flagForUserInfo = true;
			}
			if( assets[i].IsUpdateNeedForMonsterInfo() ){
				flagForMonsterInfo = true;
			}
		}
		if( flagForUserInfo ){
			SetRequestId( REQUEST_ID.COMMON_GET_USER_INFO );
		}
		if( flagForMonsterInfo ){
			SetRequestId( REQUEST_ID.COMMON_GET_USER_MONSTER );
		}
	}

	/// <summary>
	/// Only a success advances the shared counter, so a request retried after a failure reuses the
	/// same apiSequenceId. For example, request 5 fails and its retry sends 5 again; after that
	/// succeeds, the next request sends 6.
	/// </summary>
	public void SetIsSuccess( bool isSuccessRequest ){
		m_bSuccessPrevRequestResult = isSuccessRequest;
		if (m_bSuccessPrevRequestResult) {
			m_nApiSequenceId ++;
		}
	}
}
