/// <summary>
/// Holds the my page's unread and new-item counts, read from JSON keys that partly differ from the
/// field names, and copies them into a new MyPageStatus.
/// </summary>
public class response_GET_MY_PAGE_STATUS_NEWS : responseBase
{
	public int prize; //プレゼント新着
    public int friend_application;    //フレンド申請新着
    public int info; //お知らせ新着
    public int profile_comment; //ユーザーコメント新着
    public int collection_receive_count; //図鑑シェイク報酬新受領
    public int new_friend; //新規フレンド
    public int add_cost;  //追加コスト修得件数
    public int endless_dungeon;  //エンドレスダンジョン期間中のフレンドステージ通過履歴
    public int colosseumLeague;  //コロシアムリーグ（防衛履歴件数）
    public int panelMission;     //パネルミッション

    public response_GET_MY_PAGE_STATUS_NEWS(JSONObject json)
    {
        this.prize = json.GetInt("prize");
        this.friend_application = json.GetInt("friendApplication");
        this.info = json.GetInt("info");
        this.profile_comment = json.GetInt("profileComment");
        this.collection_receive_count = json.GetInt("collectionReceiveCount");
        this.new_friend = json.GetInt("newFriend");
        this.add_cost = json.GetInt("addCost");
        this.endless_dungeon = json.GetInt("endlessDungeon");
        // colosseumLeague is read from "defenseHistoryCount", and panelMission on the next line is
        // read from "panelMissionRewardCount".
        this.colosseumLeague = json.GetInt("defenseHistoryCount");
        this.panelMission = json.GetInt("panelMissionRewardCount");
    }

    /// <summary>
    /// Leaves every count at 0.
    /// </summary>
    public response_GET_MY_PAGE_STATUS_NEWS() {}

    public MyPageStatus CreateMyPageStatus()
    {
        // NumShakePrize is always 0, and collection_receive_count fills NumAlbumPrize.
        // response_GET_MY_PAGE_STATUS.CreateMyPageStatus starts from this object and adds its
        // other fields.
        return new MyPageStatus()
        {
            NumPrize = this.prize,
            NumFriendApplication = this.friend_application,
            NumInfo = this.info,
            NumProfileComment = this.profile_comment,
            NumShakePrize = 0,
            NumAlbumPrize = this.collection_receive_count,
            NumNewFriend = this.new_friend,
            NumAddCost = this.add_cost,
            NumFriendHistoryForEndlessDungeon = this.endless_dungeon,
            NumColosseumDefense = this.colosseumLeague,
            NumPanelMission = this.panelMission
        };
    }
}
