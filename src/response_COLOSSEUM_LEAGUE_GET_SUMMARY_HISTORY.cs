/// <summary>
/// Parses a league history summary: attack and defense win/lose counts, list limits, and the attack
/// and defense history lists. CreateLeaguSummaryHistory then copies all of it into a
/// ColosseumLeagueSummaryHistory. The summary totals are computed here rather than read. Each
/// history list is parsed only when it passes the battleStatus array check, and the attack list is
/// flagged as attack entries while the defense list is not.
/// </summary>
public class response_COLOSSEUM_LEAGUE_GET_SUMMARY_HISTORY : responseBase
{
    public int summaryWinCount;

    public int summaryLoseCount;

    public int attackWinCount;

    public int attackLoseCount;

    public int defenseWinCount;

    public int defenseLoseCount;

    public response_COLOSSEUM_LEAGUE_HISTORY attackHistory;

    public response_COLOSSEUM_LEAGUE_HISTORY defenseHistory;

    public int listNewLimit;

    public int listDayLimit;

    public response_COLOSSEUM_LEAGUE_GET_SUMMARY_HISTORY(JSONObject json)
    {
        this.attackWinCount = json.GetInt("attackWinCount");
        this.attackLoseCount = json.GetInt("attackLoseCount");
        this.defenseWinCount = json.GetInt("defenseWinCount");
        this.defenseLoseCount = json.GetInt("defenseLoseCount");
        // The totals add the attack and defense counts; for example, 7 attack wins and 3 defense
        // wins give a summaryWinCount of 10.
        this.summaryWinCount = this.attackWinCount + this.defenseWinCount;
        this.summaryLoseCount = this.attackLoseCount + this.defenseLoseCount;
        JSONObject attackJson = json.GetJSONObject("attack");
        JSONObject defenseJson = json.GetJSONObject("defense");
        this.listNewLimit = json.GetInt("listNewLimit");
        this.listDayLimit = json.GetInt("listDayLimit");
        // A list that fails the check leaves its field null, and the matching history on the
        // output is then never assigned.
        if (attackJson.IsProperArray("battleStatus"))
        {
            this.attackHistory = new response_COLOSSEUM_LEAGUE_HISTORY(attackJson, true);
        }
        if (defenseJson.IsProperArray("battleStatus"))
        {
            this.defenseHistory = new response_COLOSSEUM_LEAGUE_HISTORY(defenseJson, false);
        }
    }

    public ColosseumLeagueSummaryHistory CreateLeaguSummaryHistory()
    {
        ColosseumLeagueSummaryHistory colosseumLeagueSummaryHistory = new ColosseumLeagueSummaryHistory();
        colosseumLeagueSummaryHistory.SummaryWinCount = this.summaryWinCount;
        colosseumLeagueSummaryHistory.SummaryLoseCount = this.summaryLoseCount;
        colosseumLeagueSummaryHistory.AttackWinCount = this.attackWinCount;
        colosseumLeagueSummaryHistory.AttackLoseCount = this.attackLoseCount;
        colosseumLeagueSummaryHistory.DefenseWinCount = this.defenseWinCount;
        colosseumLeagueSummaryHistory.DefenseLoseCount = this.defenseLoseCount;
        colosseumLeagueSummaryHistory.ListNewLimit = this.listNewLimit;
        colosseumLeagueSummaryHistory.ListDayLimit = this.listDayLimit;
        // These null checks mirror the constructor, so only lists that were parsed are converted.
        if (this.attackHistory != null)
        {
            colosseumLeagueSummaryHistory.AttackHistory = this.attackHistory.CreateColosseumLeagueHistory();
        }
        if (this.defenseHistory != null)
        {
            colosseumLeagueSummaryHistory.DefenseHistory = this.defenseHistory.CreateColosseumLeagueHistory();
        }
        return colosseumLeagueSummaryHistory;
    }
}
