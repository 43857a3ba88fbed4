/** @file       APIAccessId.cs
 *  @brief      各 API のアクセス ID を定義するクラス
 *  @date       2012/11/01
 *  @version    1.0.0
 */

using System.Collections.Generic;

/** ---------------------------------------------------------------------------
 *  API アクセス ID 定義クラス
 */
public class APIAccessId
{

    /// <summary>
    /// Maps each master table name to a two-element array. Index 0 holds the access ID constant
    /// from this class; index 1 holds the matching APIRequest.REQUEST_ID cast to int. The four
    /// master lookup methods read only this table. Nothing in the class writes to it after the
    /// static constructor assigns it, so the set of names is fixed once the type is initialised.
    /// </summary>
    private static Dictionary<string, int[]> s_oDictAccessIdForMasterName;

    /// <summary>
    /// Builds the name table once, before any lookup method below first reads it. Dictionary.Add
    /// throws ArgumentException on a repeated key. An exception escaping a static constructor makes
    /// the whole type unusable, surfacing as TypeInitializationException on every later use. So
    /// each new name must differ from the 23 already listed. Reading a const field such as
    /// MASTER_GET_MONSTER does not run this constructor, because constants are compiled into the
    /// caller.
    /// </summary>
    static APIAccessId()
    {
        // Each array pairs values by position. Swapping the two numbers in an array would make
        // GetAccessIdForMaster and GetRequestIdForMaster return each other's values.
        var dict = new Dictionary<string, int[]>();
        // Keys use the dictionary's default string comparer, so matching is exact and
        // case-sensitive: "login_bonus_m" resolves to access ID 110, while "Login_Bonus_M" finds
        // nothing and gives -1.
        dict.Add("login_bonus_m",               new int[] { MASTER_GET_LOGIN_BONUS, (int)APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS });
        dict.Add("login_bonus_reward_m",        new int[] { MASTER_GET_LOGIN_BONUS_REWARD, (int)APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS_REWARD });
        dict.Add("asset_category_m",            new int[] { MASTER_GET_ASSET_CATEGORY, (int)APIRequest.REQUEST_ID.MASTER_GET_ASSET_CATEGORY });
        dict.Add("marquee_m",                   new int[] { MASTER_GET_MARQUEE, (int)APIRequest.REQUEST_ID.MASTER_GET_MARQUEE });
        // The monster entries resolve to access IDs 120 through 128 in the order listed, e.g.
        // "monster_evolution_m" gives 123.
        dict.Add("monster_m",                   new int[] { MASTER_GET_MONSTER, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER });
        dict.Add("monster_auto_skill_m",        new int[] { MASTER_GET_MONSTER_AUTO_SKILL, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL });
        dict.Add("monster_action_skill_m",      new int[] { MASTER_GET_MONSTER_ACTION_SKILL, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL });
        dict.Add("monster_evolution_m",         new int[] { MASTER_GET_MONSTER_EVOLUTION, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION });
        dict.Add("monster_evolution_ultimate_m", new int[] { MASTER_GET_MONSTER_EVOLUTION_ULTIMATE, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE });
        dict.Add("monster_experience_m",        new int[] { MASTER_GET_MONSTER_EXPERIENCE, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE });
        dict.Add("monster_scale_m",             new int[] { MASTER_GET_MONSTER_SCALE, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_SCALE });
        dict.Add("monster_puzzle_skill_m",      new int[] { MASTER_GET_MONSTER_PUZZLE_SKILL, (int)APIRequest.REQUEST_ID.MASTER_GET_MONSTER_PUZZLE_SKILL });
        // This key has no _m suffix, unlike its neighbours, and lookups must use it exactly as
        // written: "monster_shake_quest" gives 128, while "monster_shake_quest_m" gives -1.
        dict.Add("monster_shake_quest",          new int[] { MASTER_GET_SHAKE_MONSTER_QUEST, (int)APIRequest.REQUEST_ID.MASTER_GET_SHAKE_MONSTER_QUEST });
        dict.Add("user_enhance_m",              new int[] { MASTER_GET_USER_ENHANCE, (int)APIRequest.REQUEST_ID.MASTER_GET_USER_ENHANCE });
        dict.Add("user_experience_m",           new int[] { MASTER_GET_USER_EXPERIENCE, (int)APIRequest.REQUEST_ID.MASTER_GET_USER_EXPERIENCE });
        // The world entries resolve to the 200 block, 200 through 206, in the order listed here.
        dict.Add("world_star_m",                new int[] { MASTER_GET_WORLD_STAR, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAR });
        dict.Add("world_m",                     new int[] { MASTER_GET_WORLD, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD });
        dict.Add("world_area_m",                new int[] { MASTER_GET_WORLD_AREA, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_AREA });
        dict.Add("world_stage_m",               new int[] { MASTER_GET_WORLD_STAGE, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAGE });
        dict.Add("world_dungeon_m",             new int[] { MASTER_GET_WORLD_DUNGEON, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON });
        dict.Add("world_dungeon_floor_message_m", new int[] { MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE });
        dict.Add("world_endless_dungeon_reward_m", new int[] { MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD, (int)APIRequest.REQUEST_ID.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD });

        // The key and the constant are named differently here: "multi_play_item_m" resolves to
        // MASTER_GET_MATERIAL, access ID 207. GetMasterForRequestId given that request ID returns
        // this key.
        dict.Add("multi_play_item_m",           new int[] { MASTER_GET_MATERIAL, (int)APIRequest.REQUEST_ID.MASTER_GET_MATERIAL });

        // The field is assigned only after all 23 Add calls succeed, and
        // GetNumMasterTableForAccess reports that count.
        s_oDictAccessIdForMasterName = dict;
    }


    /// API アクセス ID
    public const int TEST = 1;

    // マスタ系
    private const int _MASTER_OFFSET                = 100;
    /// <summary>
    /// Master IDs are built as chains. Each group starts at a fixed step above _MASTER_OFFSET, and
    /// each later constant adds 1 to the one before it. Here 100 + 10 = 110, so the login bonus
    /// group runs 110 to 113. Inserting a constant in the middle of a chain shifts every later
    /// value in that chain, and the static constructor stores those same values.
    /// </summary>
    public  const int MASTER_GET_LOGIN_BONUS        = (_MASTER_OFFSET + 10);            // ログインボーナスデータ
    public  const int MASTER_GET_LOGIN_BONUS_REWARD = (MASTER_GET_LOGIN_BONUS + 1);     // ログインボーナス報酬データ
    public  const int MASTER_GET_ASSET_CATEGORY     = (MASTER_GET_LOGIN_BONUS_REWARD + 1);  // アセットカテゴリデータ
    public  const int MASTER_GET_MARQUEE            = (MASTER_GET_ASSET_CATEGORY + 1);  // マーキーデータ
    /// <summary>
    /// The monster group starts at 100 + 20 = 120 and chains to MASTER_GET_SHAKE_MONSTER_QUEST at
    /// 128. It has room for one more value, 129, before reaching MASTER_GET_USER_ENHANCE at 130.
    /// GetIdLabel uses every master constant as a case label, so two equal master values would stop
    /// the switch from compiling.
    /// </summary>
    public  const int MASTER_GET_MONSTER            = (_MASTER_OFFSET + 20);            // モンスターデータ
    public  const int MASTER_GET_MONSTER_AUTO_SKILL = (MASTER_GET_MONSTER + 1);         // モンスターオートスキルデータ
    public  const int MASTER_GET_MONSTER_ACTION_SKILL = (MASTER_GET_MONSTER_AUTO_SKILL + 1);// モンスターアクティブスキルデータ
    public  const int MASTER_GET_MONSTER_EVOLUTION  = (MASTER_GET_MONSTER_ACTION_SKILL + 1);// モンスター進化テーブルデータ
    public  const int MASTER_GET_MONSTER_EVOLUTION_ULTIMATE  = (MASTER_GET_MONSTER_EVOLUTION + 1);// モンスター究極進化テーブルデータ
    public  const int MASTER_GET_MONSTER_EXPERIENCE = (MASTER_GET_MONSTER_EVOLUTION_ULTIMATE + 1);// モンスター経験値テーブルデータ
    public  const int MASTER_GET_MONSTER_SCALE      = (MASTER_GET_MONSTER_EXPERIENCE + 1);// モンスススケールテーブルデータ
    public  const int MASTER_GET_MONSTER_PUZZLE_SKILL = (MASTER_GET_MONSTER_SCALE + 1); // モンスターパズルスキルデータ
    public const int MASTER_GET_SHAKE_MONSTER_QUEST = (MASTER_GET_MONSTER_PUZZLE_SKILL + 1);// ふるふるクエストデータ
    /// <summary>
    /// The user group is 100 + 30 = 130 and 131.
    /// </summary>
    public  const int MASTER_GET_USER_ENHANCE       = (_MASTER_OFFSET + 30);            // ユーザ強化情報データ
    public  const int MASTER_GET_USER_EXPERIENCE    = (MASTER_GET_USER_ENHANCE + 1);    // ユーザ経験値情報データ
    /// <summary>
    /// The world group starts at 100 + 100 = 200 and chains on to MASTER_GET_MATERIAL at 207.
    /// </summary>
    public  const int MASTER_GET_WORLD_STAR         = (_MASTER_OFFSET + 100);           // ワールドスターデータ
    public  const int MASTER_GET_WORLD              = (MASTER_GET_WORLD_STAR + 1);      // ワールドデータ
    public  const int MASTER_GET_WORLD_AREA         = (MASTER_GET_WORLD + 1);           // ワールドエリアデータ
    public  const int MASTER_GET_WORLD_STAGE        = (MASTER_GET_WORLD_AREA + 1);      // ワールドステージデータ
    public  const int MASTER_GET_WORLD_DUNGEON      = (MASTER_GET_WORLD_STAGE + 1);     // ワールドダンジョンデータ
    public  const int MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE = (MASTER_GET_WORLD_DUNGEON + 1);// ワールドダンジョンフロアメッセージデータ
    public  const int MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD = (MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE + 1);// エンドレスダンジョン報酬データ
    /// <summary>
    /// At 207 this is the highest master value. It sits at the end of the world chain, so it moves
    /// up if a world constant is inserted before it.
    /// </summary>
    public  const int MASTER_GET_MATERIAL           = (MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD + 1); // 素材データ
    /// <summary>
    /// This is the inclusive upper bound used by CheckMasterAccess, which treats every value from
    /// 100 to 299 as a master access. A master constant placed above 299 would be reported as
    /// non-master.
    /// </summary>
    private const int _MASTER_OFFSET_END            = 299;

    // システム系
    private const int _SYSTEM_OFFSET                = 500;
    /// <summary>
    /// SYSTEM_START shares the value 500 with the group base. The constants here are direct offsets
    /// from 500, not a chain: SYSTEM_GET_PLAYER_INFO is 501 and SYSTEM_CHECK_VERSION is 526. Adding
    /// a constant does not move existing values, but its offset must not repeat one already in use.
    /// </summary>
    public  const int SYSTEM_START                  = _SYSTEM_OFFSET;
    public  const int SYSTEM_GET_PLAYER_INFO        = (_SYSTEM_OFFSET + 1);
    public  const int SYSTEM_GET_MONSTER_INFO       = (_SYSTEM_OFFSET + 2);
    public  const int SYSTEM_GET_PLAYER_AND_MONSTER_INFO  = (_SYSTEM_OFFSET + 3);
    public  const int SYSTEM_SET_OPTION             = (_SYSTEM_OFFSET + 4);
    public  const int SYSTEM_SET_USER_NAME          = (_SYSTEM_OFFSET + 5);
    public  const int SYSTEM_LOGIN                  = (_SYSTEM_OFFSET + 6);
    public  const int SYSTEM_GET_MY_PAGE_STATUS     = (_SYSTEM_OFFSET + 7);
    public  const int SYSTEM_ADD_MONSTER_MAX        = (_SYSTEM_OFFSET + 8);
    public  const int SYSTEM_GET_INFORMATION_LIST   = (_SYSTEM_OFFSET + 9);
    public  const int SYSTEM_GET_PRESENT_LIST       = (_SYSTEM_OFFSET + 10);
    public  const int SYSTEM_RECIEVE_PRESENT        = (_SYSTEM_OFFSET + 11);
    public  const int SYSTEM_GET_ALBUM_PRESENT_LIST = (_SYSTEM_OFFSET + 12);
    public  const int SYSTEM_RECIEVE_ALBUM_PRESENT  = (_SYSTEM_OFFSET + 13);
    public  const int SYSTEM_GET_MASTER_DATA_INFO   = (_SYSTEM_OFFSET + 14);
    public  const int SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE = (_SYSTEM_OFFSET + 15);
    public  const int SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST = (_SYSTEM_OFFSET + 16);
    public  const int SYSTEM_RECOVER_STAMINA_ALL    = (_SYSTEM_OFFSET + 17);
    public  const int SYSTEM_GET_TRANSFER_CODE      = (_SYSTEM_OFFSET + 18);
    public  const int SYSTEM_SEND_TRANSFER_CODE     = (_SYSTEM_OFFSET + 19);
    public  const int SYSTEM_SEND_PRE_REGISTER_CODE = (_SYSTEM_OFFSET + 20);
    public  const int SYSTEM_GET_HELP_LIST          = (_SYSTEM_OFFSET + 21);
    public  const int SYSTEM_GET_STAR_PIECE_INFO    = (_SYSTEM_OFFSET + 22);
    public  const int SYSTEM_GET_COMPASS_SUPPORT_URL= (_SYSTEM_OFFSET + 23);
    public  const int SYSTEM_SET_USER_NAME_AND_MESSAGE= (_SYSTEM_OFFSET + 24);
    public  const int SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE = (_SYSTEM_OFFSET + 25);
    public  const int SYSTEM_CHECK_VERSION        = (_SYSTEM_OFFSET + 26);  // バージョンチェック

    // モンスター系
    private const int _MONSTER_OFFSET               = 1000;
    /// <summary>
    /// The monster group uses 1000 to 1010 as direct offsets. COLOSSEUM_LEAGUE_SET_PARTY_ATTACK and
    /// _DEFENSE further down are also computed from this base and land at 1013 and 1014. Offsets 13
    /// and 14 from this base are therefore already taken.
    /// </summary>
    public  const int MONSTER_SELL                  = (_MONSTER_OFFSET + 0);            // モンスター売却
    public  const int MONSTER_POWER_UP              = (_MONSTER_OFFSET + 1);            // モンスター強化
    public  const int MONSTER_EVOLUTION             = (_MONSTER_OFFSET + 2);            // モンスタ進化
    public  const int MONSTER_FUSION                = (_MONSTER_OFFSET + 3);            // モンスター融合
    public  const int MONSTER_SET_PARTY_ALL         = (_MONSTER_OFFSET + 4);            // 一括パーティ編成
    public  const int MONSTER_GET_ALBUM             = (_MONSTER_OFFSET + 5);            // 図鑑取得
    public  const int MONSTER_GET_ALBUM_FOR_OTHER   = (_MONSTER_OFFSET + 6);            // 図鑑取得(他人情報)
    public  const int MONSTER_GET_DROP_INFO         = (_MONSTER_OFFSET + 7);            // モンスタードロップ情報取得
    public  const int MONSTER_SKILL_POWER_UP        = (_MONSTER_OFFSET + 8);            // モンスタースキル強化
    public const int MONSTER_SET_ENDLESS_PARTY_ALL = (_MONSTER_OFFSET + 9); // 一括エンドレスダンジョンパーティ編成
    public const int MONSTER_SET_FAVORITE = (_MONSTER_OFFSET + 10); // お気に入り設定解除

    // pvp
    public const int PVP_UPDATE_STATUS = 1; // pvpステータス更新

    // pvp 相手選択の 自動検索
    public const int PVP_GET_MY_FLOOR = 1; // 自分の階数取得

    // pvp 結果画面
    public const int PVP_UPDATE_STATUS_ALL = 1; // pvpステータスと総合ランキング更新

    // pvp 相手選択の しく リストに戻る 場合のみ
    // 自分の階数設定(pvp__set_my_floor.php)
    public const int PVP_SET_MY_FLOOR = 1; // 自分の階数設定

    // ver 1.0 の対応のため無効に
    // 相手選択の自動検索(pvp__search_by_auto.php)
    public const int PVP_SEARCH_BY_AUTO = 1; 

    // ver 1.0 の対応のため無効に
    // 相手選択のソシャング検索(pvp__search_by_shake.php)
    public const int PVP_SEARCH_BY_SHAKE = 1; 

    // ver 1.0 の対応のため無効に
    // pvp__battle_start.php
    public const int PVP_BATTLE_START = 1; // バトル開始

    // ver 1.0 の対応のため無効に
    // pvp__battle_end.php
    public const int PVP_BATTLE_END = 1; // バトル終了

    // ver 1.0 の対応のため無効に
    // pvp_get_log_list.php
    public const int PVP_GET_LOG_LIST = 1; // pvpログリスト取得

    // pvp_get_log_list.php
    public const int PVP_GET_RANKING = 1; // pvpランキング取得

    // coop_get_player_info.php
    // ＰｖＰ共闘/協力システムプレイヤー情報データを取得
    public const int COOP_GET_PLAYTER_INFO = 1; // プレイヤー

    // coop_get_selectable_quest.php
    // 選択可能なクエストの情報データを取得
    public const int COOP_GET_SELECTABLE_QUEST = 1; // クエスト

    // coop_get_team_list.php
    // チーム一覧を取得
    public const int COOP_GET_TEAM_LIST = 1; // チーム一覧

    // coop_create_team.php
    // チームの作成
    public const int COOP_CREATE_TEAM = 1; // チーム作成

    // coop_join_team.php
    // チーム参加
    public const int COOP_JOIN_TEAM = 1; // チ－ム参加

    // coop_get_ready.php
    // 村に行く(チャージ開始)
    public const int COOP_GET_READY = 1; // 村に行く

    // coop_check_startable.php
    // チームの遷移状態の確認
    public const int COOP_CHECK_STARTABLE = 1; // チームの遷移状態の確認

    // coop_break_team.php
    // チームの解散
    public const int COOP_BREAK_TEAM = 1; // チームの解散

    // coop_leave_team.php
    // [募集中]チームの離脱
    public const int COOP_LEAVE_TEAM = 1; // [募集中]チームの離脱

    // coop_get_team_info.php
    // チーム情報の取得
    public const int COOP_GET_TEAM_INFO = 1; // チーム情報の取得

    // ガマ口システム
    private const int _SHAKE_MONSTER_OFFSET = 1300;
    /// <summary>
    /// The shake monster group uses direct offsets from 1300, running 1300 to 1310.
    /// </summary>
    public const int SHAKE_MONSTER_SEND_REQUEST = _SHAKE_MONSTER_OFFSET + 0;       // リクエスト条件を送信
    public const int SHAKE_MONSTER_SELECT_USER = _SHAKE_MONSTER_OFFSET + 1;        // ユーザー選択
    public const int SHAKE_MONSTER_WAIT_RESULT = _SHAKE_MONSTER_OFFSET + 2;        // 検索結果取得
    public const int SHAKE_MONSTER_GET_USER_HISTORY_LIST = _SHAKE_MONSTER_OFFSET + 3;  // ユーザー選択履歴
    public const int SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST = _SHAKE_MONSTER_OFFSET + 4;// 捕獲モンスター履歴
    public const int SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL = _SHAKE_MONSTER_OFFSET + 5;// 捕獲モンスター履歴詳細
    public const int SHAKE_MONSTER_GET_TOP_INFO = _SHAKE_MONSTER_OFFSET + 6;       // トップ画面情報取得
    public const int SHAKE_MONSTER_GET_ALBUM = _SHAKE_MONSTER_OFFSET + 7;          // 図鑑取得
    public const int SHAKE_MONSTER_GET_REWARD_LIST = _SHAKE_MONSTER_OFFSET + 8;    // 報酬一覧を取得
    public const int SHAKE_MONSTER_ADJUST_AFTER_SHAKE = _SHAKE_MONSTER_OFFSET + 9; // 前回捕獲情報補正処理
    public const int SHAKE_MONSTER_CANCEL = _SHAKE_MONSTER_OFFSET + 10;             // ゆさぶり中のキャンセル処理

    // ワールド系
    private const int _WORLD_OFFSET                 = 1400;
    /// <summary>
    /// The world group uses direct offsets from 1400, running 1400 to 1425, declared in value
    /// order.
    /// </summary>
    public  const int WORLD_DUNGEON_START           = (_WORLD_OFFSET + 0);              // ダンジョン開始
    public  const int WORLD_DUNGEON_RESULT          = (_WORLD_OFFSET + 1);              // ダンジョン終了
    public  const int WORLD_GET_FELLOW_LIST         = (_WORLD_OFFSET + 2);              // 仲間にしたフェローリスト取得
    public  const int WORLD_GET_RANKING_LIST        = (_WORLD_OFFSET + 3);              // ランキングリスト取得
    public  const int WORLD_GET_MONSTER_RANKING_LIST = (_WORLD_OFFSET + 4);             // モンスタランキングリスト取得
    public  const int WORLD_GET_DUNGEON_INFO        = (_WORLD_OFFSET + 5);              // ダンジョン情報取得
    public  const int WORLD_GET_DAILY_DUNGEON_INFO  = (_WORLD_OFFSET + 6);              // 毛の日ダンジョン情報取得
    public  const int WORLD_DUNGEON_CONTINUE        = (_WORLD_OFFSET + 7);              // ダンジョン継続
    public  const int WORLD_RECIEVE_STAR_REWARD     = (_WORLD_OFFSET + 8);              // スター報酬受取
    public  const int WORLD_GET_EVENT_DUNGEON_INFO = (_WORLD_OFFSET + 9);              // イベントダンジョン情報取得
    public  const int WORLD_EVENT_DUNGEON_START = (_WORLD_OFFSET + 10);              // イベントダンジョン開始
    public  const int WORLD_EVENT_DUNGEON_RESULT = (_WORLD_OFFSET + 11);              // イベントダンジョン終了
    public  const int WORLD_GET_ENDLESS_DUNGEON_INFO = (_WORLD_OFFSET + 12);              // エンドレスダンジョン情報取得
    public  const int WORLD_ENDLESS_DUNGEON_START = (_WORLD_OFFSET + 13);              // エンドレスダンジョン開始
    public  const int WORLD_ENDLESS_DUNGEON_RESULT = (_WORLD_OFFSET + 14);              // エンドレスダンジョン終了
    public  const int WORLD_GET_ENDLESS_RANKING_LIST = (_WORLD_OFFSET + 15);             // エンドレスランキングリスト取得
    public  const int WORLD_GET_ENDLESS_HISTORY_LIST = (_WORLD_OFFSET + 16);             // エンドレスプレイ履歴リアス取得
    /// <summary>
    /// These two, at 1417 and 1418, have no case in GetIdLabel, so that method labels them
    /// UNFOUND_ID.
    /// </summary>
    public  const int WORLD_DUNGEON_ADVENT_START           = (_WORLD_OFFSET + 17);              // ダンジョン開始
    public  const int WORLD_DUNGEON_ADVENT_RESULT          = (_WORLD_OFFSET + 18);              // ダンジョン終了
    public  const int WORLD_GET_GUERRILLA_DUNGEON_INFO = (_WORLD_OFFSET + 19);              // ゲリラダンジョン情報取得
    public  const int WORLD_GUERRILLA_DUNGEON_START = (_WORLD_OFFSET + 20);              // ゲリラダンジョン開始(東西)
    public  const int WORLD_GUERRILLA_DUNGEON_RESULT = (_WORLD_OFFSET + 21);              // ゲリラダンジョン終了(東西)
    public  const int WORLD_DUNGEON_RESUME = (_WORLD_OFFSET + 22);              // 中断したダンジョンの再開(通常API)
    
    /// <summary>
    /// Offsets 23 to 25 continue the run after WORLD_DUNGEON_RESUME at 1422.
    /// </summary>
    public  const int WORLD_GET_MULTI_INFO = (_WORLD_OFFSET + 23);              // ダンジョン共闘情報取得
    public  const int WORLD_START_MULTI_DUNGEON = (_WORLD_OFFSET + 24);              // ダンジョン共闘開始
    public  const int WORLD_GET_MULTI_INFO_FROM_RESULT = (_WORLD_OFFSET + 25);              // ダンジョン共闘リザルトボタンから共闘情報取得


    // ガチャ系
    private const int _GACHA_OFFSET                 = 1500;
    /// <summary>
    /// The gacha group is 1500 to 1502.
    /// </summary>
    public  const int GACHA_GET_LIST                = (_GACHA_OFFSET + 0);              // ガチャリスト取得
    public  const int GACHA_PLAY                    = (_GACHA_OFFSET + 1);              // ガチャ実行
    public  const int GACHA_GET_HISTORY_LIST        = (_GACHA_OFFSET + 2);              // ガチャ履歴取得

    // フレンド系
    private const int _FRIEND_OFFSET                = 1600;
    /// <summary>
    /// The friend group uses direct offsets from 1600, running 1600 to 1614.
    /// </summary>
    public  const int FRIEND_GET_LIST               = (_FRIEND_OFFSET + 0);             // フレンドリスト取得
    public  const int FRIEND_REQUEST                = (_FRIEND_OFFSET + 1);             // フレンド申請(by friend_id)
    public  const int FRIEND_RESPONSE               = (_FRIEND_OFFSET + 2);             // フレンド登録回答(許可/拒否)
    public  const int FRIEND_CANCEL_REQUEST         = (_FRIEND_OFFSET + 3);             // フレンド申請キャンセル
    public  const int FRIEND_REMOVE                 = (_FRIEND_OFFSET + 4);             // フレンド解除
    public  const int FRIEND_SEARCH_BY_ID           = (_FRIEND_OFFSET + 5);             // フレンド検索用IDからフレンド検索
    public  const int FRIEND_SEARCH_BY_SHAKE        = (_FRIEND_OFFSET + 6);             // フレンド検索(ふりふり)
    public  const int FRIEND_GET_LIST_ALL           = (_FRIEND_OFFSET + 7);             // フレンドリスト取得
    public const int FRIEND_SEARCH_BY_AUTO = (_FRIEND_OFFSET + 8); // フレンド検索(自動)
    public const int FRIEND_REQUEST_AT_ONCE = (_FRIEND_OFFSET + 9); // フレンド申請(一括)
    public const int FRIEND_GET_STATUS = (_FRIEND_OFFSET + 10); // フレンド状況取得
    public const int FRIEND_SHAKE_SELECT_USER = (_FRIEND_OFFSET + 11); // フリフリフレンド申請
    public const int FRIEND_SHAKE_WAIT_RESULT = (_FRIEND_OFFSET + 12); // フリフリ検索結果取得
    public const int FRIEND_SHAKE_CANCEL = (_FRIEND_OFFSET + 13); // フリフリキャンセル処理
    public const int FRIEND_SHAKE_ADJUST_AFTER_SHAKE = (_FRIEND_OFFSET + 14); // フリフリ申請結果補正処理

    // ショップ系
    private const int _SHOP_OFFSET                  = 1700;
    /// <summary>
    /// The shop group is 1700 to 1703.
    /// </summary>
    public  const int SHOP_GET_LIST                 = (_SHOP_OFFSET + 0);               // ショップ商品リスト取得
    public  const int SHOP_DUMMY_PURCHASE           = (_SHOP_OFFSET + 1);               // 課金ダミー処理
    public  const int SHOP_EXCHANGE                 = (_SHOP_OFFSET + 2);               // 各種アイテム換金
	public 	const int SHOP_CHECK_AGE				= (_SHOP_OFFSET + 3);               // 年齢情報確認
	
    // プロフィール
    private const int _PROFILE_OFFSET               = 1800;
    /// <summary>
    /// The profile group uses direct offsets from 1800, running 1800 to 1811.
    /// </summary>
    public  const int PROFILE_GET_TOP               = (_PROFILE_OFFSET + 0);            // プロフィールトップデータ取得
    public  const int PROFILE_GET_DETAIL            = (_PROFILE_OFFSET + 1);            // プロフィール詳細データ取得
    public  const int PROFILE_GET_COMMENT_LIST      = (_PROFILE_OFFSET + 2);            // コメントリスト取得
    public  const int PROFILE_SET_MESSAGE           = (_PROFILE_OFFSET + 3);            // ひとことメッセージ更新
    public  const int PROFILE_SEND_COMMENT          = (_PROFILE_OFFSET + 4);            // コメント送信
    public  const int PROFILE_SET_FAVORITE_FRIEND   = (_PROFILE_OFFSET + 5);            // お気に入りフレンド設定
    public  const int PROFILE_REMOVE_COMMENT        = (_PROFILE_OFFSET + 6);            // コメント消去
    public  const int PROFILE_SET_LEADER_MONSTER    = (_PROFILE_OFFSET + 7);            // リーダーモンスターの変更
    public  const int PROFILE_GET_PLAY_DATA         = (_PROFILE_OFFSET + 8);            // プレイデータ取得
    public  const int PROFILE_GET_FAVORITE_LIST     = (_PROFILE_OFFSET + 9);            // お気に入りフレンド取得
    public  const int PROFILE_GET_FAVORITE_MONSTER_LIST = (_PROFILE_OFFSET + 10);            // お気に入り取得
    public  const int PROFILE_SET_FAVORITE_MONSTER_LIST = (_PROFILE_OFFSET + 11);  // お気に入りフレンド設定(プロフィール専用)

    // チュートリアル系
    private const int _TUTORIAL_OFFSET              = 1900;
    /// <summary>
    /// The tutorial group is 1900 and 1901.
    /// </summary>
    public  const int TUTORIAL_SET_STEP             = (_TUTORIAL_OFFSET + 0);           // ステップ情報更新
    public  const int TUTORIAL_END                  = (_TUTORIAL_OFFSET + 1);           // チュートリアル終了

    // pvp コロシアムを実装する前に利用されていた API の ID になるため注意
    // コロシアム系
    private const int _COLOSSEUM_OFFSET             = 2000;
    /// <summary>
    /// Colosseum constants are not declared in value order. COLOSSEUM_LEAGUE_REPLAY at 2017 sits
    /// between 2011 and 2012. The two party constants add to _MONSTER_OFFSET rather than this base.
    /// So the group spans 2000 to 2021, with 2013 and 2014 unused.
    /// </summary>
    public  const int COLOSSEUM_GET_INFO            = (_COLOSSEUM_OFFSET + 0);          // コロシアム情報取得
    public const int COLOSSEUM_PVP_GET_INFO = (_COLOSSEUM_OFFSET + 1); // プレイヤー対戦情報取得
    public  const int COLOSSEUM_PVP_START           = (_COLOSSEUM_OFFSET + 2);          // プレイヤー対戦開始
    public  const int COLOSSEUM_PVP_RESULT          = (_COLOSSEUM_OFFSET + 3);          // プレイヤー対戦終了
    public const int COLOSSEUM_PVP_SEARCH_BY_SHAKE = (_COLOSSEUM_OFFSET + 4); // プレイヤーふるふる
    public const int COLOSSEUM_PVP_SHAKE_SELECT_USER = (_COLOSSEUM_OFFSET + 5); // プレイヤーふるふるユーザー選択
    public const int COLOSSEUM_PVP_SHAKE_WAIT_RESULT = (_COLOSSEUM_OFFSET + 6); // プレイヤーふるふる結果取得
    public const int COLOSSEUM_PVP_SHAKE_CANCEL = (_COLOSSEUM_OFFSET + 7); // プレイヤーふるふるキャンセル
    public const int COLOSSEUM_PVP_GET_HISTORY = (_COLOSSEUM_OFFSET + 8); // プレイヤー対戦履歴
    public  const int COLOSSEUM_LEAGUE_GET_INFO      = (_COLOSSEUM_OFFSET + 9);          // リーグ情報取得
    public const int COLOSSEUM_LEAGUE_SEARCH_BY_AUTO = (_COLOSSEUM_OFFSET + 10); // リーグ自動検索
    public const int COLOSSEUM_LEAGUE_SELECT_USER = (_COLOSSEUM_OFFSET + 11);        // リーグユーザ選択
    /// <summary>
    /// 2000 + 17 = 2017, which falls between COLOSSEUM_LEAGUE_START at 2015 and
    /// COLOSSEUM_LEAGUE_REVENGE at 2018.
    /// </summary>
    public const int COLOSSEUM_LEAGUE_REPLAY  = (_COLOSSEUM_OFFSET + 17);         // リーグ リプレイ
    public const int COLOSSEUM_LEAGUE_GET_HISTORY = (_COLOSSEUM_OFFSET + 12); // リーグマッチ履歴
    /// <summary>
    /// Built from _MONSTER_OFFSET, this is 1000 + 13 = 1013, and the defense constant below is
    /// 1014. Both fall inside the 1000 block, next to MONSTER_SET_FAVORITE at 1010, not in the 2000
    /// block.
    /// </summary>
    public const int COLOSSEUM_LEAGUE_SET_PARTY_ATTACK = (_MONSTER_OFFSET + 13); // 一括登録（攻撃）
    public const int COLOSSEUM_LEAGUE_SET_PARTY_DEFENSE = (_MONSTER_OFFSET + 14); // 一括登録（防御）
    public const int COLOSSEUM_LEAGUE_START = (_COLOSSEUM_OFFSET + 15); // リーグマッチバトル開始
    public const int COLOSSEUM_LEAGUE_RECOVER_BP_ALL = (_COLOSSEUM_OFFSET + 16); // BP回復処理
    public const int COLOSSEUM_LEAGUE_REVENGE        = (_COLOSSEUM_OFFSET + 18);// リベンジマッチ リスト
    public const int COLOSSEUM_LEAGUE_REVENGE_MATCHING = (_COLOSSEUM_OFFSET + 19); // リーグマッチング
    public const int COLOSSEUM_LEAGUE_GET_RANKING_LIST = (_COLOSSEUM_OFFSET + 20); // ランキング取得
    public const int COLOSSEUM_LEAGUE_GET_RANKING_DECK = (_COLOSSEUM_OFFSET + 21); // 他人のデッキ情報取得

    // ミッション系
    private const int _MISSION_OFFSET               = 2100;
    /// <summary>
    /// The mission group is 2100 and 2101.
    /// </summary>
    public  const int MISSION_GET_PANEL_MISSION_INFO= (_MISSION_OFFSET + 0); // 魔法陣ミッション情報取得
    public  const int MISSION_GET_PANEL_MISSION_REWARD = (_MISSION_OFFSET + 1); // 魔法陣ミッション報酬取得


    // マルチ系
    private const int _MULTI_OFFSET                 = 2200;
    /// <summary>
    /// The multi group runs 2200 to 2203, plus MULTI_DEBUG_ADD_ITEM at 2298.
    /// </summary>
    public  const int MULTI_CHECK_ROOM_COMMENT      = (_MULTI_OFFSET + 0);              // ルームコメント取得
    public  const int MULTI_GET_ITEM_INFO           = (_MULTI_OFFSET + 1);              // アイテム情報取得
    public const int MULTI_EXCHANGE_ITEM = (_MULTI_OFFSET + 2); // アイテム交換
    /// <summary>
    /// 2200 + 98 = 2298, apart from the 2200 to 2203 run. The next sequential multi constant would
    /// be 2204, and it does not collide with this one.
    /// </summary>
    public const int MULTI_DEBUG_ADD_ITEM = (_MULTI_OFFSET + 98); // デバッグ:アイテム追加
    public const int MULTI_GET_ROOM_LIST = (_MULTI_OFFSET + 3); // ルームリスト取得

    // デバッグ系
    private const int _DEBUG_OFFSET                 = 9900;
    /// <summary>
    /// At 9900 this is the largest value in the class.
    /// </summary>
    public const int DEBUG_SYNC                 = (_DEBUG_OFFSET + 0);  // 同期処理

    /** -------------------------------------------------------------------
     *  IDがマスタ系アクセスかどうかを判定
     */
    public static bool CheckMasterAccess(int id)
    {
        // This is a pure range test, inclusive at both ends. 110 and 207 give true, and so does
        // 299 although no constant has that value. TEST (1) and SYSTEM_START (500) give false. The
        // name table is not consulted, so an ID counts as master here whether or not it has a
        // table name.
        return id >= _MASTER_OFFSET
            && id <= _MASTER_OFFSET_END;
    }

    /** -------------------------------------------------------------------
     *  マスタ名から要求IDを取得
     */
    public static int GetAccessIdForMaster(string strMasterName)
    {
        // ContainsKey followed by the indexer makes two hash lookups for one result. A null name
        // throws ArgumentNullException from the dictionary rather than returning -1.
        if (s_oDictAccessIdForMasterName.ContainsKey(strMasterName)) {
            // Index 0 is the access ID, e.g. "world_stage_m" yields 203.
            return s_oDictAccessIdForMasterName[strMasterName][0];
        }
        // -1 marks an unknown name. Every constant in this class is zero or positive, so -1 cannot
        // be confused with a real ID.
        return -1;
    }

    /** -------------------------------------------------------------------
     *  マスタ名からリクエストIDを取得
     */
    public static APIRequest.REQUEST_ID GetRequestIdForMaster(string strMasterName)
    {
        // This is the same two-step lookup as GetAccessIdForMaster, with the same behaviour on
        // null, but it reads index 1 instead of index 0.
        if (s_oDictAccessIdForMasterName.ContainsKey(strMasterName)) {
            // The cast turns the stored int back into the enum value the static constructor
            // converted, e.g. "world_m" returns APIRequest.REQUEST_ID.MASTER_GET_WORLD.
            return (APIRequest.REQUEST_ID)s_oDictAccessIdForMasterName[strMasterName][1];
        }
        // An unknown name falls back to REQUEST_ID.TEST instead of failing. A caller can only
        // detect a miss by comparing the result with TEST.
        return APIRequest.REQUEST_ID.TEST;
    }

    /** -------------------------------------------------------------------
     *  マスタのリクエストIDからマスタ名を取得
     */
    public static string GetMasterForRequestId(APIRequest.REQUEST_ID requestId) 
    {
        // The table is keyed by name, not by request ID, so the reverse lookup scans all 23
        // entries one by one.
        foreach (var data in s_oDictAccessIdForMasterName)
        {
            // The comparison uses index 1, the request ID. Index 0, the access ID, uses a
            // different numbering and is not checked. If two entries ever held the same request
            // ID, the dictionary's enumeration order would decide which key comes back.
            if (data.Value[1] == (int)requestId)
            {
                // For example, REQUEST_ID.MASTER_GET_MATERIAL returns "multi_play_item_m", the key
                // whose entry stores that request ID.
                return data.Key;
            }
        }
        // The method returns null, not an empty string, when no entry holds the given request ID.
        return null;
    }

    /** -------------------------------------------------------------------
     *  マスタ系のリクエスト総数を取得
     */
    public static int GetNumMasterTableForAccess()
    {
        // This counts table entries, 23 as built. It does not count the 100 to 299 range that
        // CheckMasterAccess accepts.
        return s_oDictAccessIdForMasterName.Count;
    }

    /** -------------------------------------------------------------------
     *  IDからラベルを取得
     */
    public static string GetIdLabel(int id)
    {
        // The labels are string literals, not produced with nameof. A renamed constant keeps its
        // old label, and a few labels differ from their constant names. Every case value must be
        // unique across all groups, or the switch will not compile.
        switch (id)
        {
            // 1 is also the value of every PVP_ and COOP_ constant. A switch cannot repeat a case
            // value, so those constants have no cases of their own, and GetIdLabel returns "TEST"
            // for any of them.
            case TEST:  return "TEST";


            // The master cases cover all 23 constants from 110 to 207, the same set the name table
            // holds.
            case MASTER_GET_LOGIN_BONUS: return "MASTER_GET_LOGIN_BONUS";         // ログインボーナスデータ
            case MASTER_GET_LOGIN_BONUS_REWARD: return "MASTER_GET_LOGIN_BONUS_REWARD";   // ログインボーナス報酬データ
            case MASTER_GET_ASSET_CATEGORY: return "MASTER_GET_ASSET_CATEGORY"; // アセットカテゴリデータ
            case MASTER_GET_MARQUEE: return "MASTER_GET_MARQUEE";    // マーキーデータ
            case MASTER_GET_MONSTER: return "MASTER_GET_MONSTER"; // モンスターデータ
            case MASTER_GET_MONSTER_AUTO_SKILL: return "MASTER_GET_MONSTER_AUTO_SKILL"; // モンスターオートスキルデータ
            case MASTER_GET_MONSTER_ACTION_SKILL: return "MASTER_GET_MONSTER_ACTION_SKILL"; // モンスターアクティブスキルデータ
            case MASTER_GET_MONSTER_EVOLUTION: return "MASTER_GET_MONSTER_EVOLUTION"; // モンスター進化テーブルデータ
            case MASTER_GET_MONSTER_EVOLUTION_ULTIMATE: return "MASTER_GET_MONSTER_EVOLUTION_ULTIMATE"; // モンスター究極進化テーブルデータ
            case MASTER_GET_MONSTER_EXPERIENCE: return "MASTER_GET_MONSTER_EXPERIENCE"; // モンスター経験値テーブルデータ
            case MASTER_GET_MONSTER_SCALE: return "MASTER_GET_MONSTER_SCALE";  // モンスススケールテーブルデータ
            case MASTER_GET_MONSTER_PUZZLE_SKILL: return "MASTER_GET_MONSTER_PUZZLE_SKILL"; // モンスターパズルスキルデータ
            case MASTER_GET_SHAKE_MONSTER_QUEST: return "MASTER_GET_SHAKE_MONSTER_QUEST"; //  ふるふるクエストデータ
            case MASTER_GET_USER_ENHANCE: return "MASTER_GET_USER_ENHANCE"; // ユーザ強化情報データ
            case MASTER_GET_USER_EXPERIENCE: return "MASTER_GET_USER_EXPERIENCE"; // ユーザ経験値情報データ
            case MASTER_GET_WORLD_STAR: return "MASTER_GET_WORLD_STAR"; // ワールドスターデータ
            case MASTER_GET_WORLD: return "MASTER_GET_WORLD"; // ワールドデータ
            case MASTER_GET_WORLD_AREA: return "MASTER_GET_WORLD_AREA"; // ワールドエリアデータ
            case MASTER_GET_WORLD_STAGE: return "MASTER_GET_WORLD_STAGE"; // ワールドステージデータ
            case MASTER_GET_WORLD_DUNGEON: return "MASTER_GET_WORLD_DUNGEON"; // ワールドダンジョンデータ
            case MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE: return "MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE"; // ワールドダンジョンフロアメッセージデータ
            case MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD: return "MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD"; // エンドレスダンジョン報酬データ
            case MASTER_GET_MATERIAL: return "MASTER_GET_MATERIAL"; // 素材データ


            // Order of cases does not matter in a switch on constants; only distinct values do.
            // 500 to 526 are all covered.
            case SYSTEM_START: return "SYSTEM_START";
            case SYSTEM_GET_PLAYER_INFO: return "SYSTEM_GET_PLAYER_INFO";
            case SYSTEM_GET_MONSTER_INFO: return "SYSTEM_GET_MONSTER_INFO"; 
            case SYSTEM_GET_PLAYER_AND_MONSTER_INFO: return "SYSTEM_GET_PLAYER_AND_MONSTER_INFO"; 
            case SYSTEM_SET_OPTION: return "SYSTEM_SET_OPTION";
            case SYSTEM_SET_USER_NAME: return "SYSTEM_SET_USER_NAME"; 
            case SYSTEM_LOGIN: return "SYSTEM_LOGIN";
            case SYSTEM_GET_MY_PAGE_STATUS: return "SYSTEM_GET_MY_PAGE_STATUS";
            case SYSTEM_ADD_MONSTER_MAX: return "SYSTEM_ADD_MONSTER_MAX"; 
            case SYSTEM_GET_INFORMATION_LIST: return "SYSTEM_GET_INFORMATION_LIST"; 
            case SYSTEM_GET_PRESENT_LIST: return "SYSTEM_GET_PRESENT_LIST"; 
            case SYSTEM_RECIEVE_PRESENT: return "SYSTEM_RECIEVE_PRESENT"; 
            case SYSTEM_GET_ALBUM_PRESENT_LIST: return "SYSTEM_GET_ALBUM_PRESENT_LIST"; 
            case SYSTEM_RECIEVE_ALBUM_PRESENT: return "SYSTEM_RECIEVE_ALBUM_PRESENT"; 
            case SYSTEM_GET_MASTER_DATA_INFO: return "SYSTEM_GET_MASTER_DATA_INFO"; 
            // This label drops the FOR_ part of the constant name, so 515 gives
            // "SYSTEM_GET_ASSET_BUNDLE_INFO_VOLATILE".
            case SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE: return "SYSTEM_GET_ASSET_BUNDLE_INFO_VOLATILE"; 
            case SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST: return "SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST"; 
            case SYSTEM_RECOVER_STAMINA_ALL: return "SYSTEM_RECOVER_STAMINA_ALL";
            case SYSTEM_GET_TRANSFER_CODE: return "SYSTEM_GET_TRANSFER_CODE";
            case SYSTEM_SEND_TRANSFER_CODE: return "SYSTEM_SEND_TRANSFER_CODE";
            case SYSTEM_SEND_PRE_REGISTER_CODE: return "SYSTEM_SEND_PRE_REGISTER_CODE";
            case SYSTEM_GET_HELP_LIST: return "SYSTEM_GET_HELP_LIST";
            case SYSTEM_GET_STAR_PIECE_INFO: return "SYSTEM_GET_STAR_PIECE_INFO"; 
            case SYSTEM_GET_COMPASS_SUPPORT_URL: return "SYSTEM_GET_COMPASS_SUPPORT_URL";
            case SYSTEM_SET_USER_NAME_AND_MESSAGE: return "SYSTEM_SET_USER_NAME_AND_MESSAGE"; 
            case SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE: return "SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE"; 
            case SYSTEM_CHECK_VERSION: return "SYSTEM_CHECK_VERSION";  // バージョンチェック


            // The monster cases cover 1000 to 1010. 1013 and 1014, though computed from the
            // monster base, are handled among the colosseum cases.
            case MONSTER_SELL: return "MONSTER_SELL";            // モンスター売却
            case MONSTER_POWER_UP: return "MONSTER_POWER_UP"; // モンスター強化
            case MONSTER_EVOLUTION: return "MONSTER_EVOLUTION"; // モンスタ進化
            case MONSTER_FUSION: return "MONSTER_FUSION"; // モンスター融合
            case MONSTER_SET_PARTY_ALL: return "MONSTER_SET_PARTY_ALL"; // 一括パーティ編成
            case MONSTER_GET_ALBUM: return "MONSTER_GET_ALBUM"; // 図鑑取得
            case MONSTER_GET_ALBUM_FOR_OTHER: return "MONSTER_GET_ALBUM_FOR_OTHER"; // 図鑑取得(他人情報)
            case MONSTER_GET_DROP_INFO: return "MONSTER_GET_DROP_INFO"; // モンスタードロップ情報取得
            case MONSTER_SKILL_POWER_UP: return "MONSTER_SKILL_POWER_UP"; // モンスタースキル強化
            case MONSTER_SET_ENDLESS_PARTY_ALL: return "MONSTER_SET_ENDLESS_PARTY_ALL"; // 一括エンドレスダンジョンパーティ編成
            case MONSTER_SET_FAVORITE: return "MONSTER_SET_FAVORITE"; // お気に入り設定解除


            case SHAKE_MONSTER_SEND_REQUEST: return "SHAKE_MONSTER_SEND_REQUEST"; // リクエスト条件を送信
            case SHAKE_MONSTER_SELECT_USER: return "SHAKE_MONSTER_SELECT_USER"; // ユーザー選択
            case SHAKE_MONSTER_WAIT_RESULT: return "SHAKE_MONSTER_WAIT_RESULT"; // 検索結果取得
            case SHAKE_MONSTER_GET_USER_HISTORY_LIST: return "SHAKE_MONSTER_GET_USER_HISTORY_LIST"; // ユーザー選択履歴
            case SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST: return "SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST"; // 捕獲モンスター履歴
            case SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL: return "SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL"; // 捕獲モンスター履歴詳細
            case SHAKE_MONSTER_GET_TOP_INFO: return "SHAKE_MONSTER_GET_TOP_INFO"; // トップ画面情報取得
            case SHAKE_MONSTER_GET_ALBUM: return "SHAKE_MONSTER_GET_ALBUM"; // 図鑑取得
            case SHAKE_MONSTER_GET_REWARD_LIST: return "SHAKE_MONSTER_GET_REWARD_LIST"; // 報酬一覧を取得
            case SHAKE_MONSTER_ADJUST_AFTER_SHAKE: return "SHAKE_MONSTER_ADJUST_AFTER_SHAKE"; // 前回捕獲情報補正処理
            case SHAKE_MONSTER_CANCEL: return "SHAKE_MONSTER_CANCEL"; // ゆさぶり中のキャンセル処理


            // WORLD_EVENT_DUNGEON_START (1410) is listed out of value order. The two advent IDs
            // are the only world constants with no case.
            case WORLD_DUNGEON_START: return "WORLD_DUNGEON_START";           // ダンジョン開始
            case WORLD_EVENT_DUNGEON_START: return "WORLD_EVENT_DUNGEON_START";           // イベントダンジョン開始
            case WORLD_DUNGEON_RESULT: return "WORLD_DUNGEON_RESULT";          // ダンジョン終了
            case WORLD_GET_FELLOW_LIST: return "WORLD_GET_FELLOW_LIST";         // 仲間にしたフェローリスト取得
            case WORLD_GET_RANKING_LIST: return "WORLD_GET_RANKING_LIST";        // ランキングリスト取得
            case WORLD_GET_MONSTER_RANKING_LIST: return "WORLD_GET_MONSTER_RANKING_LIST"; // モンスタランキングリスト取得
            case WORLD_GET_DUNGEON_INFO: return "WORLD_GET_DUNGEON_INFO";        // ダンジョン情報取得
            case WORLD_GET_DAILY_DUNGEON_INFO: return "WORLD_GET_DAILY_DUNGEON_INFO";  // 毛の日ダンジョン情報取得
            case WORLD_GET_EVENT_DUNGEON_INFO: return "WORLD_GET_EVENT_DUNGEON_INFO";  // イベントダンジョン情報取得
            case WORLD_DUNGEON_CONTINUE: return "WORLD_DUNGEON_CONTINUE";        // ダンジョン継続
            case WORLD_RECIEVE_STAR_REWARD: return "WORLD_RECIEVE_STAR_REWARD";     // スター報酬受取
            case WORLD_EVENT_DUNGEON_RESULT: return "WORLD_EVENT_DUNGEON_RESULT"; // イベントダンジョン結果
            case WORLD_GET_ENDLESS_DUNGEON_INFO: return "WORLD_GET_ENDLESS_DUNGEON_INFO";//エンドレスダンジョン情報取得
            case WORLD_ENDLESS_DUNGEON_START: return "WORLD_ENDLESS_DUNGEON_START"; // エンドレスダンジョン開始
            case WORLD_ENDLESS_DUNGEON_RESULT: return "WORLD_ENDLESS_DUNGEON_RESULT"; // エンドレスダンジョン結果
            case WORLD_GET_ENDLESS_RANKING_LIST: return "WORLD_GET_ENDLESS_RANKING_LIST"; // ランキングリスト取得
            case WORLD_GET_ENDLESS_HISTORY_LIST: return "WORLD_GET_ENDLESS_HISTORY_LIST"; // プレイ履歴取得
            case WORLD_GET_GUERRILLA_DUNGEON_INFO: return "WORLD_GET_GUERRILLA_DUNGEON_INFO"; // ゲリラダンジョン情報取得
            case WORLD_GUERRILLA_DUNGEON_START: return "WORLD_GUERRILLA_DUNGEON_START"; // ゲリラダンジョン開始(東西)
            case WORLD_GUERRILLA_DUNGEON_RESULT: return "WORLD_GUERRILLA_DUNGEON_RESULT"; // ゲリラダンジョン結果(東西)
            case WORLD_DUNGEON_RESUME: return "WORLD_DUNGEON_RESUME"; // 中断したダンジョンの再開(通常API)
            case WORLD_GET_MULTI_INFO: return "WORLD_GET_MULTI_INFO"; // ダンジョン共闘情報取得
            case WORLD_START_MULTI_DUNGEON: return "WORLD_START_MULTI_DUNGEON"; // ダンジョン共闘開始
            case WORLD_GET_MULTI_INFO_FROM_RESULT: return "WORLD_GET_MULTI_INFO_FROM_RESULT"; // ダンジョン共闘リザルトボタンから取得


            case GACHA_GET_LIST: return "GACHA_GET_LIST";               // ガチャリスト取得
            case GACHA_PLAY: return "GACHA_PLAY";                   // ガチャ実行
            case GACHA_GET_HISTORY_LIST: return "GACHA_GET_HISTORY_LIST";       // ガチャ履歴取得


            // All fifteen friend values, 1600 to 1614, have a case.
            case FRIEND_GET_LIST: return "FRIEND_GET_LIST";              // フレンドリスト取得
            case FRIEND_REQUEST: return "FRIEND_REQUEST";                // フレンド申請(by friend_id)
            case FRIEND_RESPONSE: return "FRIEND_RESPONSE";               // フレンド登録回答(許可/拒否)
            case FRIEND_CANCEL_REQUEST: return "FRIEND_CANCEL_REQUEST";        // フレンド申請キャンセル
            case FRIEND_REMOVE: return "FRIEND_REMOVE";                // フレンド解除
            case FRIEND_SEARCH_BY_ID: return "FRIEND_SEARCH_BY_ID";          // フレンド検索用IDからフレンド検索
            case FRIEND_SEARCH_BY_SHAKE: return "FRIEND_SEARCH_BY_SHAKE";       // フレンド検索(ふりふり)
            case FRIEND_GET_LIST_ALL: return "FRIEND_GET_LIST_ALL"; // フレンドリスト取得
            case FRIEND_SEARCH_BY_AUTO: return "FRIEND_SEARCH_BY_AUTO"; // フレンド検索(自動)
            case FRIEND_REQUEST_AT_ONCE: return "FRIEND_REQUEST_AT_ONCE"; // フレンド申請(一括)
            case FRIEND_GET_STATUS: return "FRIEND_GET_STATUS"; // フレンド状況取得
            case FRIEND_SHAKE_SELECT_USER: return "FRIEND_SHAKE_SELECT_USER"; // フリフリフレンド申請
            case FRIEND_SHAKE_WAIT_RESULT: return "FRIEND_SHAKE_WAIT_RESULT"; // フリフリ検索結果取得
            case FRIEND_SHAKE_CANCEL: return "FRIEND_SHAKE_CANCEL"; // フリフリキャンセル処理
            case FRIEND_SHAKE_ADJUST_AFTER_SHAKE: return "FRIEND_SHAKE_ADJUST_AFTER_SHAKE"; // フリフリ申請結果補正処理


            case SHOP_GET_LIST: return "SHOP_GET_LIST";             // ショップ商品リスト取得
            case SHOP_DUMMY_PURCHASE: return "SHOP_DUMMY_PURCHASE";      // 課金ダミー処理
            case SHOP_EXCHANGE: return "SHOP_EXCHANGE"; // 各種アイテム換金
			case SHOP_CHECK_AGE: return "SHOP_CHECK_AGE"; // 年齢情報確認


            case PROFILE_GET_TOP: return "PROFILE_GET_TOP";           // プロフィールトップデータ取得
            case PROFILE_GET_DETAIL: return "PROFILE_GET_DETAIL";        // プロフィール詳細データ取得
            case PROFILE_GET_COMMENT_LIST: return "PROFILE_GET_COMMENT_LIST";  // コメントリスト取得
            case PROFILE_SET_MESSAGE: return "PROFILE_SET_MESSAGE";       // ひとことメッセージ更新
            case PROFILE_SEND_COMMENT: return "PROFILE_SEND_COMMENT";      // コメント送信
            case PROFILE_SET_FAVORITE_FRIEND: return "PROFILE_SET_FAVORITE_FRIEND"; // お気に入りフレンド設定
            case PROFILE_REMOVE_COMMENT: return "PROFILE_REMOVE_COMMENT";    // コメント消去
            case PROFILE_SET_LEADER_MONSTER: return "PROFILE_SET_LEADER_MONSTER"; // リーダーモンスターの変更
            case PROFILE_GET_PLAY_DATA: return "PROFILE_GET_PLAY_DATA";     // プレイデータ取得
            case PROFILE_GET_FAVORITE_LIST: return "PROFILE_GET_FAVORITE_LIST";//お気に入り取得
            case PROFILE_GET_FAVORITE_MONSTER_LIST: return "PROFILE_GET_FAVORITE_MONSTER_LIST";//お気に入り取得
            case PROFILE_SET_FAVORITE_MONSTER_LIST: return "PROFILE_SET_FAVORITE_MONSTER_LIST";//お気に入りフレンド設定(プロフィール専用)


            case TUTORIAL_SET_STEP: return "TUTORIAL_SET_STEP";             // ステップ情報更新
            case TUTORIAL_END: return "TUTORIAL_END";                 // チュートリアル終了


            // pvp コロシアムを実装する前に利用されていた API の ID になるため注意
            case COLOSSEUM_GET_INFO: return "COLOSSEUM_GET_INFO";          // コロシアム情報取得
            case COLOSSEUM_PVP_GET_INFO: return "COLOSSEUM_PVP_GET_INFO"; // プレイヤー対戦情報取得
            case COLOSSEUM_PVP_START: return "COLOSSEUM_PVP_START";         // プレイヤー対戦開始
            case COLOSSEUM_PVP_RESULT: return "COLOSSEUM_PVP_RESULT";        // プレイヤー対戦終了
            case COLOSSEUM_PVP_SEARCH_BY_SHAKE: return "COLOSSEUM_PVP_SEARCH_BY_SHAKE"; // プレイヤーふるふる
            case COLOSSEUM_PVP_SHAKE_SELECT_USER: return "COLOSSEUM_PVP_SHAKE_SELECT_USER"; // プレイヤーふるふるユーザー選択
            case COLOSSEUM_PVP_SHAKE_WAIT_RESULT: return "COLOSSEUM_PVP_SHAKE_WAIT_RESULT"; // プレイヤーふるふる結果取得
            case COLOSSEUM_PVP_SHAKE_CANCEL: return "COLOSSEUM_PVP_SHAKE_CANCEL"; // プレイヤーふるふるキャンセル
            case COLOSSEUM_PVP_GET_HISTORY: return "COLOSSEUM_PVP_GET_HISTORY"; // プレイヤー対戦履歴
            case COLOSSEUM_LEAGUE_GET_INFO: return "COLOSSEUM_LEAGUE_GET_INFO";       // リーグ情報取得
            case COLOSSEUM_LEAGUE_SEARCH_BY_AUTO: return "COLOSSEUM_LEAGUE_SEARCH_BY_AUTO";  // リーグ自動検索
            case COLOSSEUM_LEAGUE_SELECT_USER: return "COLOSSEUM_LEAGUE_SELECT_USER";     // リーグユーザ選択
            case COLOSSEUM_LEAGUE_REPLAY:  return "COLOSSEUM_LEAGUE_REPLAY";      // リーグ リプレイ
            case COLOSSEUM_LEAGUE_GET_HISTORY: return "COLOSSEUM_LEAGUE_GET_HISTORY"; // リーグマッチ履歴
            // These two cases match 1013 and 1014, values in the monster block, so
            // GetIdLabel(1013) returns a colosseum label.
            case COLOSSEUM_LEAGUE_SET_PARTY_ATTACK: return "COLOSSEUM_LEAGUE_SET_PARTY_ATTACK"; // 一括登録（攻撃）
            case COLOSSEUM_LEAGUE_SET_PARTY_DEFENSE: return "COLOSSEUM_LEAGUE_SET_PARTY_DEFENSE"; // 一括登録（防御）
            case COLOSSEUM_LEAGUE_START: return "COLOSSEUM_LEAGUE_START"; // リーグマッチバトル開始
            case COLOSSEUM_LEAGUE_RECOVER_BP_ALL: return "COLOSSEUM_LEAGUE_RECOVER_BP_ALL"; // BP回復処理
            case COLOSSEUM_LEAGUE_REVENGE: return "COLOSSEUM_LEAGUE_REVENGE"; // リベンジマッチ リスト
            case COLOSSEUM_LEAGUE_REVENGE_MATCHING: return "COLOSSEUM_LEAGUE_REVENGE_MATCHING"; // リーグマッチング
            case COLOSSEUM_LEAGUE_GET_RANKING_LIST: return "COLOSSEUM_LEAGUE_GET_RANKING_LIST"; // ランキング取得
            case COLOSSEUM_LEAGUE_GET_RANKING_DECK: return "COLOSSEUM_LEAGUE_GET_RANKING_DECK"; // 他人のデッキ情報取得

            // Both mission labels drop the GET_ part of the constant name, e.g. 2100 gives
            // "MISSION_PANEL_MISSION_INFO" and 2101 gives "MISSION_PANEL_MISSION_REWARD".
            case MISSION_GET_PANEL_MISSION_INFO: return "MISSION_PANEL_MISSION_INFO"; // 魔法陣ミッション情報取得
            case MISSION_GET_PANEL_MISSION_REWARD: return "MISSION_PANEL_MISSION_REWARD"; // 魔法陣ミッション報酬取得


            case  MULTI_CHECK_ROOM_COMMENT: return "MULTI_CHECK_ROOM_COMMENT"; // ルームコメント取得
            case  MULTI_GET_ITEM_INFO: return "MULTI_GET_ITEM_INFO"; // アイテム情報取得
            // This label does not match the constant name: 2202 gives "MULTI_GET_ITEM_EXCHANGE".
            case  MULTI_EXCHANGE_ITEM: return "MULTI_GET_ITEM_EXCHANGE"; // アイテム交換
            case  MULTI_DEBUG_ADD_ITEM: return "MULTI_DEBUG_ADD_ITEM"; // デバッグ:アイテム追加
            case  MULTI_GET_ROOM_LIST: return "MULTI_GET_ROOM_LIST"; // ルームリスト取得


            // 9900 is the only debug case.
            case  DEBUG_SYNC:       return "DEBUG_SYNC";        // 同期処理

            // Any value without a case lands here: unknown numbers, the advent IDs 1417 and 1418,
            // and unused gaps such as 2013 or 2204. PvP and coop constants never reach this
            // branch, since they equal TEST.
            default:                return "UNFOUND_ID";        // 未発見のID
        }
    }
}
