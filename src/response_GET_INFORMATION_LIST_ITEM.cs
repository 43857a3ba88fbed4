/// <summary>
/// Holds one information entry read from JSON and converts it into an informationListItem.
/// userInfoId becomes InformationId, and the view path is passed through APIAgent.Instance.FixPath
/// before it is stored.
/// </summary>
public class response_GET_INFORMATION_LIST_ITEM : responseBase
{
	public int userInfoId; 
	public string title; 
	public int categoryType; 
	public int linkCategoryType; 
	public int confirmationFlg; 
	public string infoViewPath; 
	public string openTime;
    public int groupType;

    public response_GET_INFORMATION_LIST_ITEM(JSONObject json)
    {
        this.userInfoId = json.GetInt("userInfoId");
        this.title = json.GetString("title");
        this.categoryType = json.GetInt("categoryType");
        this.linkCategoryType = json.GetInt("linkCategoryType");
        this.confirmationFlg = json.GetInt("confirmationFlg");
        this.infoViewPath = json.GetString("infoViewPath");
        this.openTime = json.GetString("openTime");
        this.groupType = json.GetInt("groupType");
    }

    public informationListItem CreateInformationListItem()
    {
        // IsNew is true only when confirmationFlg is 0, so any other value, such as 1, gives
        // false. The remaining fields copy across unchanged.
        return new informationListItem()
        {
            InformationId = userInfoId,
            Title = title,
            CategoryType = categoryType,
            LinkCategoryType = linkCategoryType,
            IsNew = confirmationFlg == 0,
            InfoViewPath = APIAgent.Instance.FixPath(infoViewPath),
            OpenTime = openTime,
            GroupType = groupType
        };
    }
}
