/// <summary>
/// Holds one rank entry's rank, status and league point, read from JSON or set to zero. Create
/// copies them into a ProfilePlayDataLeagueInfo, casting the status int straight to its STATUS
/// enum.
/// </summary>
public class response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM : responseBase
{
    private int rank;

    private int status;

    private int league_point;

    public response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM(JSONObject json)
    {
        this.rank = json.GetInt("rank");
        this.status = json.GetInt("status");
        this.league_point = json.GetInt("leaguePoint");
    }

    /// <summary>
    /// This zeroed item is used when no latest rank exists; its status of 0 is cast to STATUS as
    /// is.
    /// </summary>
    public response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM()
    {
        this.rank = 0;
        this.status = 0;
        this.league_point = 0;
    }

    public ProfilePlayDataLeagueInfo Create()
    {
        return new ProfilePlayDataLeagueInfo
        {
            Rank = this.rank,
            Status = (ProfilePlayDataLeagueInfo.STATUS)this.status,
            LeaguePoint = this.league_point
        };
    }
}
