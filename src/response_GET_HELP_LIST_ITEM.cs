/// <summary>
/// Holds one help entry read from JSON. helpCategoryId links it to a category, and helpPriority
/// sets its place when response_GET_HELP_LIST sorts the list.
/// </summary>
public class response_GET_HELP_LIST_ITEM : responseBase
{
	public int helpId; 
	public int helpCategoryId; 
	public string helpTitle; 
	public string afterPath; 
    public int helpPriority;

    public response_GET_HELP_LIST_ITEM(JSONObject json)
    {
        this.helpId = json.GetInt("helpId");
        this.helpCategoryId = json.GetInt("helpCategoryId");
        this.helpTitle = json.GetString("helpTitle");
        this.afterPath = json.GetString("afterPath");
        this.helpPriority = json.GetInt("helpPriority");
    }

}
