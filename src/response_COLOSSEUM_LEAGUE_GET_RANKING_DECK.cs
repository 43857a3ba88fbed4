/// <summary>
/// Turns the deckMonsterList part of a ranking-deck response into one item wrapper per list entry.
/// Create flattens these into a ColosseumLeagueRankingDeck that holds only the monster ids, in list
/// order.
/// </summary>
public class response_COLOSSEUM_LEAGUE_GET_RANKING_DECK : responseBase
{
    private response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM[] items;

    public response_COLOSSEUM_LEAGUE_GET_RANKING_DECK(JSONObject json)
    {
        JSONObject deckMonsterListJson = json.GetJSONObject("deckMonsterList");
        // If the list is missing or fails the monsterId array check, items becomes an empty array,
        // so Create returns a deck with zero MonsterIds rather than meeting a null.
        if (deckMonsterListJson && deckMonsterListJson.IsProperArray("monsterId"))
        {
            int count = deckMonsterListJson.Count;
            this.items = new response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM[count];
            for (int i = 0; i < count; i++)
            {
                this.items[i] = new response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM(deckMonsterListJson[i]);
            }
        }
        else
        {
            this.items = new response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM[0];
        }
    }

    public ColosseumLeagueRankingDeck Create()
    {
        ColosseumLeagueRankingDeck colosseumLeagueRankingDeck = new ColosseumLeagueRankingDeck();
        colosseumLeagueRankingDeck.MonsterIds = new int[this.items.Length];
        for (int i = 0; i < this.items.Length; i++)
        {
            colosseumLeagueRankingDeck.MonsterIds[i] = this.items[i].Create();
        }
        return colosseumLeagueRankingDeck;
    }
}
