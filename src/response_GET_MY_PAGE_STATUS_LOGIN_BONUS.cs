/// <summary>
/// Parses the three login bonus groups of the my-page status, "normal", "special" and "campaign",
/// into item arrays. Each group is parsed the same way. All three arrays are non-null after either
/// constructor, so response_GET_MY_PAGE_STATUS can check their Length without null tests.
/// </summary>
public class response_GET_MY_PAGE_STATUS_LOGIN_BONUS : responseBase {
    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] normal;
    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] special;
    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] campaign;

    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS(JSONObject json) {
        // The json argument is dereferenced without a null check, so it must be non-null; only the
        // group objects fetched from it are checked.
        JSONObject normalJSON = json.GetJSONObject("normal");
        // A group is parsed only when it is present and IsProperArray accepts it with
        // "loginBonusId". A missing or malformed group becomes an empty array, and the other
        // groups are still read.
        if(normalJSON != null && normalJSON.IsProperArray("loginBonusId"))
        {
            this.normal = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[normalJSON.Count];
            for (int i = 0; i < normalJSON.Count; i++)
            {
                this.normal[i] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM(normalJSON[i]);
            }
        }
        else
        {
            this.normal = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
        }

        JSONObject specialJSON = json.GetJSONObject("special");
        if (specialJSON != null && specialJSON.IsProperArray("loginBonusId"))
        {
            this.special = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[specialJSON.Count];
            for (int i = 0; i < specialJSON.Count; i++)
            {
                this.special[i] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM(specialJSON[i]);
            }
        }
        else
        {
            this.special = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
        }

        JSONObject campaignJSON = json.GetJSONObject("campaign");
        if (campaignJSON != null && campaignJSON.IsProperArray("loginBonusId"))
        {
            this.campaign = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[campaignJSON.Count];
            for (int i = 0; i < campaignJSON.Count; i++)
            {
                this.campaign[i] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM(campaignJSON[i]);
            }
        }
        else
        {
            this.campaign = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
        }
    }

    /// <summary>
    /// Gives all three groups empty arrays, so callers see no bonus of any kind.
    /// </summary>
    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS()
    {
        this.normal = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
        this.special = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
        this.campaign = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[0];
    }
}
