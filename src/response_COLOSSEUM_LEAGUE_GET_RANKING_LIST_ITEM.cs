/// <summary>
/// Holds one ranking row (leader monster, level, nickname, rank, score, user id) read from JSON, or
/// a blank row of zeros and an empty nickname. Create copies each field into a
/// ColosseumLeagueRankingItem.
/// </summary>
public class response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM : responseBase
{
    private int leader_monster_id;

    private int level;

    private string nick_name;

    private int rank;

    private int score;

    private int user_id;

    public response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM(JSONObject json)
    {
        this.leader_monster_id = json.GetInt("leaderMonsterId");
        this.level = json.GetInt("level");
        this.nick_name = json.GetString("nickname");
        this.rank = json.GetInt("rank");
        this.score = json.GetInt("score");
        this.user_id = json.GetInt("userId");
    }

    /// <summary>
    /// This constructor builds the caller's own row when the response has no userData; the nickname
    /// is string.Empty, not null.
    /// </summary>
    public response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM()
    {
        this.leader_monster_id = 0;
        this.level = 0;
        this.nick_name = string.Empty;
        this.rank = 0;
        this.score = 0;
        this.user_id = 0;
    }

    public ColosseumLeagueRankingItem Create()
    {
        return new ColosseumLeagueRankingItem
        {
            LeaderMonsterId = this.leader_monster_id,
            Level = this.level,
            NickName = this.nick_name,
            Rank = this.rank,
            Score = this.score,
            UserId = this.user_id
        };
    }
}
