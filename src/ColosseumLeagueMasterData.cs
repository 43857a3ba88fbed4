/// <summary>
/// Holds one league record that cannot change once built. The private constructor leaves
/// makeInstance as the only way to create it, and that method fills all twelve fields from a
/// JSONObject. Ten fields are integers read with GetInt, and the title and description are strings
/// read with GetString. isFromServer picks between camelCase keys, such as minBattlePoint, and
/// snake_case keys, such as min_battle_point, for every field.
/// </summary>
public class ColosseumLeagueMasterData
{
    private int colosseum_league_id;
    private int league_group;
    private string league_title;
    /// <summary>
    /// This field and max_battle_point are stored exactly as read, and nothing here checks that the
    /// minimum is not above the maximum.
    /// </summary>
    private int min_battle_point;
    private int max_battle_point;
    private int max_floor;
    private int max_floor_cost;
    /// <summary>
    /// acquire_type, acquire_control_value and acquire_max_money are raw integers from the JSON;
    /// this class does not interpret them.
    /// </summary>
    private int acquire_type;
    private int acquire_control_value;
    private int acquire_max_money;
    private int need_matching_money;
    private string league_description;

    /// <summary>
    /// Empty and private, so an instance only gets values through makeInstance.
    /// </summary>
    private ColosseumLeagueMasterData()
    {
    }

    public int ColosseumLeagueId
    {
        get { return this.colosseum_league_id; }
    }

    public int LeagueGroup
    {
        get { return this.league_group; }
    }

    public string LeagueTitle
    {
        get { return this.league_title; }
    }

    public int MinBattlePoint
    {
        get { return this.min_battle_point; }
    }

    public int MaxBattlePoint
    {
        get { return this.max_battle_point; }
    }

    public int MaxFloor
    {
        get { return this.max_floor; }
    }

    public int MaxFloorCost
    {
        get { return this.max_floor_cost; }
    }

    public int AcquireType
    {
        get { return this.acquire_type; }
    }

    public int AcquireControlValue
    {
        get { return this.acquire_control_value; }
    }

    public int AcquireMaxMoney
    {
        get { return this.acquire_max_money; }
    }

    public int NeedMatchingMoney
    {
        get { return this.need_matching_money; }
    }

    public string LeagueDescription
    {
        get { return this.league_description; }
    }

    public static ColosseumLeagueMasterData makeInstance(JSONObject json, bool isFromServer, int i)
    {
        ColosseumLeagueMasterData instance = new ColosseumLeagueMasterData();

        // The two branches read the same twelve fields in the same order and differ only in key
        // spelling; a new field has to be added to both, or it keeps its default of 0 or null in
        // one source.
        if( isFromServer == true )
        {
            instance.colosseum_league_id = json.GetInt( "colosseumLeagueId" );
            instance.league_group = json.GetInt( "leagueGroup" );
            // The title and the description are read with GetString, and the other ten fields are
            // read with GetInt.
            instance.league_title = json.GetString( "leagueTitle" );
            instance.min_battle_point = json.GetInt( "minBattlePoint" );
            instance.max_battle_point = json.GetInt( "maxBattlePoint" );
            instance.max_floor = json.GetInt( "maxFloor" );
            instance.max_floor_cost = json.GetInt( "maxFloorCost" );
            instance.acquire_type = json.GetInt( "acquireType" );
            instance.acquire_control_value = json.GetInt( "acquireControlValue" );
            instance.acquire_max_money = json.GetInt( "acquireMaxMoney" );
            instance.need_matching_money = json.GetInt( "needMatchingMoney" );
            instance.league_description = json.GetString( "leagueDescription" );
        }
        else
        {
            instance.colosseum_league_id = json.GetInt( "colosseum_league_id" );
            instance.league_group = json.GetInt( "league_group" );
            instance.league_title = json.GetString( "league_title" );
            instance.min_battle_point = json.GetInt( "min_battle_point" );
            instance.max_battle_point = json.GetInt( "max_battle_point" );
            instance.max_floor = json.GetInt( "max_floor" );
            instance.max_floor_cost = json.GetInt( "max_floor_cost" );
            instance.acquire_type = json.GetInt( "acquire_type" );
            instance.acquire_control_value = json.GetInt( "acquire_control_value" );
            instance.acquire_max_money = json.GetInt( "acquire_max_money" );
            instance.need_matching_money = json.GetInt( "need_matching_money" );
            instance.league_description = json.GetString( "league_description" );
        }  

        return instance;
    }

    //ログ
    public void DumpLog(int i)
    {
    }
}
