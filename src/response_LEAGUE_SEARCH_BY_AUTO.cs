/// <summary>
/// Parses the matching user list and matching id of an auto-search response, and CreateUserHeaders
/// builds one ColosseumLeagueUserHeader per parsed user, in list order. That method also stores
/// matchingId in the shared colosseumQuestData, so the id reaches shared state only when headers
/// are created.
/// </summary>
public class response_LEAGUE_SEARCH_BY_AUTO : responseBase
{
    public response_LEAGUE_SEARCH_BY_AUTO_ITEM[] items;

    public int matchingId;

    public response_LEAGUE_SEARCH_BY_AUTO(JSONObject json)
    {
        JSONObject matchingUserListJson = json.GetJSONObject("matchingUserList");
        // A missing or empty list gives an empty items array, so CreateUserHeaders returns an
        // empty array but still writes matchingId.
        if (matchingUserListJson != null && matchingUserListJson.Count > 0)
        {
            this.items = new response_LEAGUE_SEARCH_BY_AUTO_ITEM[matchingUserListJson.Count];
            for (int i = 0; i < matchingUserListJson.Count; i++)
            {
                this.items[i] = new response_LEAGUE_SEARCH_BY_AUTO_ITEM(matchingUserListJson[i]);
            }
        }
        else
        {
            this.items = new response_LEAGUE_SEARCH_BY_AUTO_ITEM[0];
        }
        this.matchingId = json.GetInt("matchingId");
    }

    public ColosseumLeagueUserHeader[] CreateUserHeaders()
    {
        ColosseumLeagueUserHeader[] userHeaders = new ColosseumLeagueUserHeader[this.items.Length];
        for (int i = 0; i < userHeaders.Length; i++)
        {
            userHeaders[i] = this.items[i].CreateUserHeader();
        }
        masterDataManager.Instance.colosseumQuestData.matchingId = this.matchingId;
        return userHeaders;
    }
}
