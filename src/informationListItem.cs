/*
 * Holds one notice: id, title, category, group, link category, view path, open time and an unread
 * flag. The type fields are plain ints, and the nested enums give their meanings; nothing here
 * converts between them.
 */
using UnityEngine;

/// <summary>
/// お知らせ情報
/// </summary>
public class informationListItem
{

	private int information_id; //お知らせid
	private string title; //お知らせタイトル
	private int category_type; //カテゴリタイプ
	private int group_type; // グループタイプ
	private int link_category_type; // リンククリックでの表示を動的に変えるためのタイプ タイプなので数値
	private string info_view_path; // お知らせ表示へのパス
	private string open_time;      // 公開開始
    private bool is_new;           // 未読フラグ

	/// <summary>
	/// カテゴリタイプ
	/// </summary>
	public enum CATEGORY_TYPE
	{
		/// <summary>
		/// NONE is 0, and the rest take 1 to 7 in order.
		/// </summary>
		NONE = 0,    //なしたまに使う
		NEWS,    //ニュース
		EVENT,    //イベント
		GACHA,    //ガチャ
		LOGIN_BONUS,  //ログインボーナス
		BATTLE_COLOSSEUM,  //バトルコロシアム
		PUZZLE_RANK,  // PZランク
		HINT,	// アイテム入手ヒント

	};

	// グループタイプ
	public enum GROUP_TYPE
	{
		NONE = 0,
		NEWS,   // ニュースタブ
		UPDATE, // アップデートタブ
		EVENT,  // イベントタブ
	}
	// リンククリックタイプ
	public enum LINK_CATEGORY_TYPE
	{
		/// <summary>
		/// Numbered the same as MyPageNewsInfo.CATEGORY_TYPE.
		/// </summary>
		NORMAL = 0,  // 通常遷移
		MONSTER = 1, // モンスター図鑑
		SHOP = 2,    // ショップ
		GACHA = 3,   // ガチャ
		ENDLESS = 4, // 果てしないダンジョン
		EVENT = 5,   // イベント
		COLOSSEUM = 6, // バトルコロシアム
	}

	#region Method

	public informationListItem ()
	{
		information_id = 0;
		title          = string.Empty;
		category_type  = 0;
		link_category_type = 0;
		open_time      = string.Empty;
        info_view_path = string.Empty;
        // A new item counts as read until IsNew is set, so UserEtcData counts it toward NumInfo
        // only after that.
        is_new         = false;
        group_type     = 0;
	}

	public int InformationId {
		get {
			return information_id;
		}
		set {
			information_id = value;
		}
	}

	public string Title {
		get {
			return title;
		}
		set {
			title = value;
		}
	}

	public string Message {
		get {
            // Always returns an empty string; no message text is held.
            return string.Empty;
		}
	}

	public int CategoryType {
		get {
			return category_type;
		}
		set {
			category_type = value;
		}
	}

	/// <summary>
	/// Takes any int; nothing checks it against GROUP_TYPE.
	/// </summary>
	public int GroupType {
		get { return group_type; }
		set { group_type = value; }
	}

	public int LinkCategoryType
    {
		get {
			return link_category_type;
		}
		set {
			link_category_type = value;
		}
	}

	public string InfoViewPath {
		get {
			return info_view_path;
		}
		set {
			info_view_path = value;
		}
	}

	/// <summary>
	/// The open time is kept as the raw string.
	/// </summary>
	public string OpenTime {
		get {
			return open_time;
		}
		set {
			open_time = value;
		}
	}

    public bool IsNew
    {
        get { return is_new; }
        set { is_new = value; }
    }

    #endregion

    /// <summary>
	/// ログ
	/// </summary>
	public void DumpLog(int id)
	{
	}
}
