/// <summary>
/// Reads one battle history entry, including both players' data as
/// response_LEAGUE_SEARCH_BY_AUTO_ITEM objects, and CreateLeagueHistoryItem maps it to a
/// ColosseumLeagueHistoryItem. The point change and the attack flag are set at parse time rather
/// than read from the entry.
/// </summary>
public class response_COLOSSEUM_LEAGUE_HISTORY_ITEM : responseBase
{
    public int battleStatus;

    public int battleHistoryId;

    public string battleDate;

    public int isRevengeEnabled;

    public int isReplayEnabled;

    public int isWinBattle;

    public int resultPoint;

    public bool isAttackFlg;

    public string agoTime;

    public response_LEAGUE_SEARCH_BY_AUTO_ITEM user;

    public response_LEAGUE_SEARCH_BY_AUTO_ITEM targetUser;

    public response_COLOSSEUM_LEAGUE_HISTORY_ITEM(JSONObject json, bool isAttackFlg)
    {
        this.battleStatus = json.GetInt("battleStatus");
        this.battleHistoryId = json.GetInt("battleHistoryId");
        this.battleDate = json.GetString("battleDate");
        this.isRevengeEnabled = json.GetInt("isRevengeEnabled");
        this.isReplayEnabled = json.GetInt("isReplayEnabled");
        this.isWinBattle = json.GetInt("isWinBattle");
        this.user = new response_LEAGUE_SEARCH_BY_AUTO_ITEM(json.GetJSONObject("user"));
        this.targetUser = new response_LEAGUE_SEARCH_BY_AUTO_ITEM(json.GetJSONObject("targetUser"));
        // The point change comes from the own user's before and after values; for example, 1200
        // before and 1185 after give -15.
        this.resultPoint = this.user.afterLeaguePoint - this.user.beforeLeaguePoint;
        this.isAttackFlg = isAttackFlg;
        this.agoTime = json.GetString("agoTime");
    }

    public ColosseumLeagueHistoryItem CreateLeagueHistoryItem()
    {
        ColosseumLeagueHistoryItem colosseumLeagueHistoryItem = new ColosseumLeagueHistoryItem();
        // Only battleStatus 1 counts as a win here; every other value, including 0 and 3, maps to
        // LOSE.
        colosseumLeagueHistoryItem.MatchResult = ((this.battleStatus != 1) ? ColosseumQuestData.MATCH_RESULT.LOSE : ColosseumQuestData.MATCH_RESULT.WIN);
        colosseumLeagueHistoryItem.HistoryId = this.battleHistoryId;
        colosseumLeagueHistoryItem.Time = this.battleDate;
        colosseumLeagueHistoryItem.ResultPoint = this.resultPoint;
        colosseumLeagueHistoryItem.IsRevengeEnabled = this.isRevengeEnabled;
        colosseumLeagueHistoryItem.IsReplayEnabled = this.isReplayEnabled;
        colosseumLeagueHistoryItem.IsWinBattle = this.isWinBattle;
        colosseumLeagueHistoryItem.Detail = this.targetUser.CreateUserDetail();
        colosseumLeagueHistoryItem.DetailOwn = this.user.CreateUserDetail();
        // TargetNowRate is copied from the opponent detail's Rank, so Detail must be set before
        // this line.
        colosseumLeagueHistoryItem.TargetNowRate = colosseumLeagueHistoryItem.Detail.Rank;
        colosseumLeagueHistoryItem.IsAttackFlg = this.isAttackFlg;
        colosseumLeagueHistoryItem.AgoTime = this.agoTime;
        return colosseumLeagueHistoryItem;
    }
}
