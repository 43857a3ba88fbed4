/// <summary>
/// Holds one help category read from JSON: its id, its display name and its priority.
/// response_GET_HELP_LIST uses the priority to sort categories and the id to match help items.
/// </summary>
public class response_GET_HELP_LIST_CATEGORY : responseBase
{
	public int helpCategoryId; 
	public string helpCategoryName; 
    public int helpCategoryPriority;

    public response_GET_HELP_LIST_CATEGORY(JSONObject json)
    {
        this.helpCategoryId = json.GetInt("helpCategoryId");
        this.helpCategoryName = json.GetString("helpCategoryName");
        this.helpCategoryPriority = json.GetInt("helpCategoryPriority");
    }
}
