/// <summary>
/// Parses a JSON list of battle history entries into items, tagging each with the attack flag given
/// by the caller. CreateColosseumLeagueHistory converts them into a ColosseumLeagueHistory whose
/// Items array has the same length and order.
/// </summary>
public class response_COLOSSEUM_LEAGUE_HISTORY : responseBase
{
    private response_COLOSSEUM_LEAGUE_HISTORY_ITEM[] items;

    public response_COLOSSEUM_LEAGUE_HISTORY(JSONObject json, bool isAttackFlg)
    {
        // A null or empty list yields an empty items array rather than null.
        if (json != null && json.Count > 0)
        {
            this.items = new response_COLOSSEUM_LEAGUE_HISTORY_ITEM[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                this.items[i] = new response_COLOSSEUM_LEAGUE_HISTORY_ITEM(json[i], isAttackFlg);
            }
        }
        else
        {
            this.items = new response_COLOSSEUM_LEAGUE_HISTORY_ITEM[0];
        }
    }

    public ColosseumLeagueHistory CreateColosseumLeagueHistory()
    {
        ColosseumLeagueHistory colosseumLeagueHistory = new ColosseumLeagueHistory();
        ColosseumLeagueHistoryItem[] historyItems = new ColosseumLeagueHistoryItem[this.items.Length];
        for (int i = 0; i < this.items.Length; i++)
        {
            // A null entry leaves its output slot null instead of throwing.
            if (this.items[i] != null)
            {
                historyItems[i] = this.items[i].CreateLeagueHistoryItem();
            }
        }
        colosseumLeagueHistory.Items = historyItems;
        return colosseumLeagueHistory;
    }
}
