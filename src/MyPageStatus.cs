/*
 * Keeps the my-page notification state: badge counts, release flags, marquee text, queues of
 * notice pages to show, a comeback target and panel-mission state, plus MyPageNewsInfo, which
 * describes one notice to display. Counts have raw int properties and, for several, a ForDisp
 * string capped at 99 for the badge. The notice path and info arrays act as queues:
 * GetNextInfoViewInfo peeks, and the Pop methods remove the head by copying the rest into a new
 * array. BackUpCostMax must run before FixCostMaxAfterFriendAdd, which compares the party cost max
 * against the backed-up value.
 */
using UnityEngine;


public class MyPageStatus
{
    /// <summary>
    /// Each member's value selects one character of release_status, counted from the right end, as
    /// read by IsRelease; MAX equals the count of flags before it, 6.
    /// </summary>
    public enum GAME_FLAG
    {
        ENABLE_DAILY_DUNGEON,
        ENABLE_EVOLUTION,
        ENABLE_SEAL_DUNGEON,
        FIRST_SALE_DONE,
        ENABLE_ENDLESS_DUNGEON,
        ENABLE_BATTLE_COLOSSEUM,
        MAX,
    }

    //スクリーン表示用バッヂリミット数
    private const int BATDGE_LIMIT_FOR_DISP = 99;

    //リリース状態
    private string release_status;

    //もらい損ね数
    private int num_prize;

    //フレンド申請数
    private int num_friend_application;

    //お知らせ数
    private int num_info;

    //プロフィールのメッセージがある数
    private int num_profile_comment;

    //シェイクフレンドでもらえる報酬数
    private int num_shake_prize;

    //アルバムコンプリートでもらえる報酬数
    private int num_album_prize;

    //新しいフレンド数
    //↓これの処理。
    //フレンド一覧を表示したら、バッチ消す。
    //最終ログイン日を最後に、フレンド申請以外が送りつけられていたら、バッチつける。
    private int num_new_friend;

    //合流して増えるコスト
    private int num_add_cost;

    //最近助けてくれたフレンドでもらえる報酬数
    private int num_friend_history_for_endless_dungeon;

    //防衛報告の未確認の数
    private int num_colosseum_defense;

    //お知らせメッセージ
    private string marquee_message;
    /// <summary>
    /// Not set by the constructor, so it starts at the C# default of 0.
    /// </summary>
    private int is_force;

    //お知らせ情報内容のパス　リスト含めて
    private string info_detail_path;

    //お知らせ表示のパスリスト(1 used in menu_TopInformation)
    private string[] info_view_pathes = null;

    //動的生成用。
    private MyPageNewsInfo[] info_view_infos = null;

    private int comeback_target;

    /// <summary>
    /// CLOSE is 0 and OPEN is 1; the constructor starts the status at CLOSE.
    /// </summary>
    public enum PANEL_MISSION_STATUS
    {
        CLOSE,
        OPEN,
    }

    private PANEL_MISSION_STATUS panel_mission_status;
    private int num_panel_mission;

    //--------------- Method ---------------

    public MyPageStatus()
    {
        release_status = string.Empty;
        num_prize = 0;
        num_friend_application = 0;
        num_info = 0;
        num_profile_comment = 0;
        num_shake_prize = 0;
        num_album_prize = 0;
        num_new_friend = 0;
        num_friend_history_for_endless_dungeon = 0;
        num_colosseum_defense = 0;
        num_panel_mission = 0;
        num_add_cost = 0;
        marquee_message = string.Empty;
        info_detail_path = string.Empty;
        // Empty arrays rather than null, though the Pop and peek methods also accept null because
        // the setters can store it.
        info_view_pathes = new string[0];
        info_view_infos = new MyPageNewsInfo[0];
        comeback_target = 0;
        panel_mission_status = PANEL_MISSION_STATUS.CLOSE;
    }

    public string ReleaseStatus
    {
        get
        {
            return release_status;
        }
        set
        {
            release_status = value;
        }
    }

    public int NumPrize
    {
        get
        {
            return num_prize;
        }
        set
        {
            num_prize = value;
        }
    }

    /// <summary>
    /// Shows the count until it reaches the limit, then the limit with a plus: 98 gives "98", while
    /// 99 and above give "99+". Values are not clamped below, so -1 gives "-1".
    /// </summary>
    public string NumPrizeForDisp
    {
        get
        {
            string strNumPrize
                = ((BATDGE_LIMIT_FOR_DISP > num_prize)
                    ? num_prize.ToString() : BATDGE_LIMIT_FOR_DISP + "+");

            return strNumPrize;
        }
    }

    public int NumFriendApplication
    {

        get
        {
            return num_friend_application;
        }
        set
        {
            num_friend_application = value;
        }
    }

    /// <summary>
    /// Unlike NumPrizeForDisp, this caps without a plus sign: 98 gives "98", and 150 gives "99".
    /// </summary>
    public string NumFriendApplicationForDisp
    {
        get
        {
            string strNumFriendApplication
                = ((BATDGE_LIMIT_FOR_DISP > num_friend_application)
                    ? num_friend_application : BATDGE_LIMIT_FOR_DISP).ToString();

            return strNumFriendApplication;
        }
    }

    public int NumInfo
    {
        get
        {
            return num_info;
        }
        set
        {
            num_info = value;
        }
    }

    /// <summary>
    /// Same rule as NumPrizeForDisp: 99 or more shows "99+".
    /// </summary>
    public string NumInfoForDisp
    {
        get
        {
            string strNumInfo
                = ((BATDGE_LIMIT_FOR_DISP > num_info)
                    ? num_info.ToString() : BATDGE_LIMIT_FOR_DISP + "+");

            return strNumInfo;
        }
    }

    public int NumProfileComment
    {
        get
        {
            return num_profile_comment;
        }
        set
        {
            num_profile_comment = value;
        }
    }

    /// <summary>
    /// Capped at "99" with no plus, like NumFriendApplicationForDisp.
    /// </summary>
    public string NumProfileCommentForDisp
    {
        get
        {
            string strNumProfileComment
                = ((BATDGE_LIMIT_FOR_DISP > num_profile_comment)
                    ? num_profile_comment : BATDGE_LIMIT_FOR_DISP).ToString();

            return strNumProfileComment;
        }
    }

    public int NumShakePrize
    {
        get
        {
            return num_shake_prize;
        }
        set
        {
            num_shake_prize = value;
        }
    }

    /// <summary>
    /// Capped the same way: 120 gives "99".
    /// </summary>
    public string NumShakePrizeForDisp
    {
        get
        {
            string strNumShakePrize
                = ((BATDGE_LIMIT_FOR_DISP > num_shake_prize)
                    ? num_shake_prize : BATDGE_LIMIT_FOR_DISP).ToString();

            return strNumShakePrize;
        }
    }

    public int NumAlbumPrize
    {
        get
        {
            return num_album_prize;
        }
        set
        {
            num_album_prize = value;
        }
    }

    /// <summary>
    /// Capped the same way as the other badges without a plus.
    /// </summary>
    public string NumAlbumPrizeForDisp
    {
        get
        {
            string strNumAlbumPrize
                = ((BATDGE_LIMIT_FOR_DISP > num_album_prize)
                    ? num_album_prize : BATDGE_LIMIT_FOR_DISP).ToString();

            return strNumAlbumPrize;
        }
    }

    public int NumNewFriend
    {
        get
        {
            return num_new_friend;
        }
        set
        {
            num_new_friend = value;
        }
    }

    public int NumFriendHistoryForEndlessDungeon
    {
        get
        {
            return num_friend_history_for_endless_dungeon;
        }
        set
        {
            num_friend_history_for_endless_dungeon = value;
        }
    }

    public int NumColosseumDefense
    {
        get
        {
            return num_colosseum_defense;
        }
        set
        {
            num_colosseum_defense = value;
        }
    }

    public int NumPanelMission
    {
        get
        {
            return num_panel_mission;
        }
        set
        {
            num_panel_mission = value;
        }
    }

    public int NumAddCost
    {
        get
        {
            return num_add_cost;
        }
        set
        {
            num_add_cost = value;
        }
    }

    public string MarqueeMessage
    {
        get
        {
            return marquee_message;
        }
        set
        {
            marquee_message = value;
        }
    }

    /// <summary>
    /// The only code here that changes is_force.
    /// </summary>
    public int MarqueeIsForce
    {
        get
        {
            return is_force;
        }
        set
        {
            is_force = value;
        }
    }

    public string InfoDetailPath
    {
        get
        {
            return info_detail_path;
        }
        set
        {
            info_detail_path = value;
        }
    }

    /// <summary>
    /// Returns the live array. PopInfoViewPath later replaces the field with a new array, so a
    /// reference taken here keeps the old contents.
    /// </summary>
    public string[] InfoViewPathes
    {
        get
        {
            return info_view_pathes;
        }
        set
        {
            info_view_pathes = value;
        }
    }

    public MyPageNewsInfo[] InfoViewInfos
    {
        get
        {
            return info_view_infos;
        }
        set
        {
            info_view_infos = value;
        }
    }

    public int ComebackTarget
    {
        get
        {
            return comeback_target;
        }
        set
        {
            comeback_target = value;
        }
    }

    //最初の1つを消して返す。
    public string PopInfoViewPath()
    {
        // Null and empty arrays both mean the queue is finished and give null.
        if (info_view_pathes == null || info_view_pathes.Length <= 0)
        {
            return null;
        }

        string path = info_view_pathes[0];
        // Builds a copy one element shorter and shifts every later element down by one, so each
        // pop costs time in proportion to the queue length: ["a","b","c"] returns "a" and leaves
        // ["b","c"].
        string[] nextInfoViewPathes = new string[info_view_pathes.Length - 1];
        for (int i = 0; i < nextInfoViewPathes.Length; i++)
        {
            nextInfoViewPathes[i] = info_view_pathes[i + 1];
        }

        info_view_pathes = nextInfoViewPathes;
        return path;
    }

    //外部用。
    public MyPageNewsInfo GetNextInfoViewInfo()
    {
        //おわった
        if (info_view_infos == null || info_view_infos.Length <= 0)
        {
            return null;
        }

        // Peeks at the head without removing it; PopInfoViewInfo removes the same element.
        return info_view_infos[0];
    }

    //最初の1つを消して返す。
    public MyPageNewsInfo PopInfoViewInfo()
    {
        if (info_view_infos == null || info_view_infos.Length <= 0)
        {
            return null;
        }

        MyPageNewsInfo info = info_view_infos[0];
        // Same copy-and-shift as PopInfoViewPath. A null element at the head is returned as null,
        // which looks the same as an empty queue.
        MyPageNewsInfo[] nextInfoViewInfos = new MyPageNewsInfo[info_view_infos.Length - 1];
        for (int i = 0; i < nextInfoViewInfos.Length; i++)
        {
            nextInfoViewInfos[i] = info_view_infos[i + 1];
        }

        info_view_infos = nextInfoViewInfos;
        return info;
    }

    /// <summary>
    /// Fixed text that depends on no field.
    /// </summary>
    public string InfoDetailTitle
    {
        get
        {
            return "お知らせ";
        }
    }

    public PANEL_MISSION_STATUS PanelMissionStatus
    {
        get
        {
            return panel_mission_status;
        }
        set
        {
            panel_mission_status = value;
        }
    }


    //--------------- debug ---------------
    public void DumpLog()
    {
    }

    //friendList表示前にコストのバックアップを取る
    public void BackUpCostMax()
    {
        // Clears the new-friend badge and records the current party cost max, truncated to int, as
        // the base for FixCostMaxAfterFriendAdd.
        num_new_friend = 0;
        cost_max_old = (int)masterDataManager.Instance.userDataInfo.PartyCostMax;
    }

    //フレンド追加したらフレンド一覧を更新しているから.
    //コストの差分も更新する
    public void FixCostMaxAfterFriendAdd()
    {
        // If BackUpCostMax was never called, cost_max_old is still 0, and any positive cost max
        // counts as an increase.
        num_add_cost = (int)masterDataManager.Instance.userDataInfo.PartyCostMax - cost_max_old;
        // Any rise is reduced to 1 as a flag: 30 before and 35 after gives a difference of 5,
        // stored as 1, with num_new_friend set to 1. With no rise the raw difference stays, so
        // going from 30 to 28 leaves -2 in num_add_cost and clears num_new_friend.
        if (num_add_cost > 0)
        {
            //何かは増やしなければならないので1をいれる
            num_add_cost = 1;
            num_new_friend = 1;
        }
        else
        {
            //増えなかった場合、リセットしておく
            num_new_friend = 0;
        }
    }

    private int cost_max_old;

    /// <summary>
    /// Counts from the right end of release_status. With "100101", ENABLE_DAILY_DUNGEON (0) reads
    /// index 5, which is '1', so true; ENABLE_EVOLUTION (1) reads index 4, which is '0', so false.
    /// Flags past the string's length give false, as does an empty string, and any character other
    /// than '1' reads as false. release_status must not be null.
    /// </summary>
    public bool IsRelease(GAME_FLAG flag)
    {
        int arrKey = (int)flag;
        arrKey = release_status.Length - (arrKey + 1);
        // The upper bound only trips for negative values cast to GAME_FLAG, since any non-negative
        // flag gives an index below Length.
        if (arrKey < 0 || arrKey >= release_status.Length)
        {
            return false;
        }

        char[] releaseStatusChars = release_status.ToCharArray();
        return (releaseStatusChars[arrKey] == '1');
    }
}
//お知らせ表示に必要な情報を保持するクラス
public class MyPageNewsInfo
{

    private CATEGORY_TYPE linkCategoryType;  // お知らせカテゴリのタイプ
    private string infoViewPath; // お知らせ表示へのパス
    private string title; // タイトル
    /// <summary>
    /// The date is kept as an unparsed string.
    /// </summary>
    private string date; // 日付

    /// <summary>
    /// Every parameter is optional, so new MyPageNewsInfo() gives NORMAL (the default 0) and three
    /// empty strings. SetData applies the same defaults when it overwrites an existing instance.
    /// </summary>
    public MyPageNewsInfo(CATEGORY_TYPE _t = 0, string _path = "", string _title = "", string _date = "")
    {
        linkCategoryType = _t;
        infoViewPath = _path;
        title = _title;
        date = _date;
    }

    public CATEGORY_TYPE LinkCategoryType
    {
        get
        {
            return linkCategoryType;
        }

        set
        {
            linkCategoryType = value;
        }
    }

    public string InfoViewPath
    {
        get
        {
            return infoViewPath;
        }

        set
        {
            infoViewPath = value;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    public string Date
    {
        get
        {
            return date;
        }

        set
        {
            date = value;
        }
    }

    public void SetData(CATEGORY_TYPE _t = 0, string _path = "", string _title = "", string _date = "")
    {
        linkCategoryType = _t;
        infoViewPath = _path;
        title = _title;
        date = _date;
    }

    /// <summary>
    /// DebugLog
    /// </summary>
    public void DumpLog(int id)
    {

    }

    // リンククリックタイプ
    public enum CATEGORY_TYPE
    {
        /// <summary>
        /// Same names and numbers as informationListItem.LINK_CATEGORY_TYPE, so an information
        /// item's int LinkCategoryType maps to this type by value.
        /// </summary>
        NORMAL = 0,    // 通常遷移
        MONSTER = 1,   // モンスター図鑑
        SHOP = 2,      // ショップ
        GACHA = 3,     // ガチャ
        ENDLESS = 4,   // 果てしないダンジョン
        EVENT = 5,     // イベント
        COLOSSEUM = 6, // バトルコロシアム
    }
};
