/// <summary>
/// Reads a single support URL string from the "commpassUrl" key of the response.
/// </summary>
public class response_GET_COMPASS_SUPPORT_URL : responseBase
{
    public string compassUrl;

    public response_GET_COMPASS_SUPPORT_URL(JSONObject json)
    {
        this.compassUrl = json.GetString("commpassUrl");
    }
}
