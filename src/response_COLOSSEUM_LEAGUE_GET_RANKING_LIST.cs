/// <summary>
/// Parses a ranking response into per-entry items, the caller's own entry and two event names.
/// Create builds a ColosseumLeagueRanking whose rankings array matches the parsed items one for
/// one, plus a myrank entry. Both the array and the own entry fall back to empty values, so Create
/// finds neither of them null.
/// </summary>
public class response_COLOSSEUM_LEAGUE_GET_RANKING_LIST : responseBase
{
    private response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM[] rankings;

    private response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM myrank;

    public string currentName;

    public string lastestName;

    public response_COLOSSEUM_LEAGUE_GET_RANKING_LIST(JSONObject json)
    {
        JSONObject rankingJson = json.GetJSONObject("ranking");
        // A missing ranking, or one that fails the leaderMonsterId array check, yields an empty
        // rankings array.
        if (rankingJson && rankingJson.IsProperArray("leaderMonsterId"))
        {
            int count = rankingJson.Count;
            this.rankings = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM[count];
            for (int i = 0; i < count; i++)
            {
                this.rankings[i] = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM(rankingJson[i]);
            }
        }
        else
        {
            this.rankings = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM[0];
        }
        JSONObject userDataJson = json.GetJSONObject("userData");
        // Without userData, myrank is a zeroed entry with an empty nickname rather than null.
        if (userDataJson)
        {
            this.myrank = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM(userDataJson);
        }
        else
        {
            this.myrank = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST_ITEM();
        }
        this.currentName = json.GetString("eventName");
        this.lastestName = json.GetString("previousEventName");
    }

    public ColosseumLeagueRanking Create()
    {
        ColosseumLeagueRanking colosseumLeagueRanking = new ColosseumLeagueRanking();
        colosseumLeagueRanking.rankings = new ColosseumLeagueRankingItem[this.rankings.Length];
        for (int i = 0; i < colosseumLeagueRanking.rankings.Length; i++)
        {
            colosseumLeagueRanking.rankings[i] = this.rankings[i].Create();
        }
        colosseumLeagueRanking.myrank = this.myrank.Create();
        return colosseumLeagueRanking;
    }
}
