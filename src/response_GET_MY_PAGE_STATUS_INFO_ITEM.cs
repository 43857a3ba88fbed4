/// <summary>
/// Holds one my-page information entry read from JSON: its link category type, view path, title and
/// open time, all stored as received. The owning list fixes the path during conversion.
/// </summary>
public class response_GET_MY_PAGE_STATUS_INFO_ITEM : responseBase
{
	public int linkCategoryType; //リンク先カテゴリタイプ
	public string infoViewPath; // ビュー相対パス
	public string title; 	//タイトル
	public string openTime; 	//開始日時

    public response_GET_MY_PAGE_STATUS_INFO_ITEM(JSONObject json)
    {
        this.linkCategoryType = json.GetInt("linkCategoryType");
        this.infoViewPath = json.GetString("infoViewPath");
        this.title = json.GetString("title");
        this.openTime = json.GetString("openTime");
    }
}
