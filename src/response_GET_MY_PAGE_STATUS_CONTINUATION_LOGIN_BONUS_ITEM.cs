/// <summary>
/// One continuation login bonus entry: on login day `day` the user gets assetNum of the asset
/// given by assetCategoryId and assetValue.
/// </summary>
public class response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM : responseBase
{
	public int day;				//ログイン日数
	public int assetCategoryId;	//報酬カテゴリー
	public int assetValue;		//報酬値
	public int assetNum;		//報酬獲得数

	public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM(JSONObject json)
	{
		this.day = json.GetInt("day");
		this.assetCategoryId = json.GetInt("assetCategoryId");
		this.assetValue = json.GetInt("assetValue");
		this.assetNum = json.GetInt("assetNum");
	}

	public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM() { }
}
