/// <summary>
/// Wraps one deck entry's monsterId, which Create returns as a plain int.
/// </summary>
public class response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM : responseBase
{
    private int monster_id;

    public response_COLOSSEUM_LEAGUE_GET_RANKING_DECK_ITEM(JSONObject json)
    {
        this.monster_id = json.GetInt("monsterId");
    }

    public int Create()
    {
        return this.monster_id;
    }
}
