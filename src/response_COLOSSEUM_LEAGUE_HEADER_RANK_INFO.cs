/// <summary>
/// Wraps the rankInfo block, holding the latest rank entry and whether the block was present;
/// Create returns both as a ProfilePlayDataLeague. is_released is true only when the JSON
/// constructor is used and false for the parameterless one. latest is never null, since both
/// constructors fall back to a zeroed item.
/// </summary>
public class response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO : responseBase
{
    private bool is_released;

    private response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM latest;

    public response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO(JSONObject json)
    {
        JSONObject latestJson = json.GetJSONObject("latest");
        if (latestJson != null && latestJson.HasField("rank"))
        {
            this.latest = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM(latestJson);
        }
        else
        {
            this.latest = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM();
        }
        this.is_released = true;
    }

    public response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO()
    {
        this.latest = new response_COLOSSEUM_LEAGUE_HEADER_RANK_INFO_ITEM();
        this.is_released = false;
    }

    public ProfilePlayDataLeague Create()
    {
        return new ProfilePlayDataLeague
        {
            Latest = this.latest.Create(),
            IsReleased = this.is_released
        };
    }
}
