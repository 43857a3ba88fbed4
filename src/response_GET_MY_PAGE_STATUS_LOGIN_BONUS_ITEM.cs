/// <summary>
/// Holds one login bonus entry: its id and the user's login count for it. Both are read from JSON,
/// or left at 0 by the parameterless constructor.
/// </summary>
public class response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM : responseBase
{
	public int loginBonusId; 	//ログインボーナスID
	public int loginCount; 	//ログインボーナス回数

    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM(JSONObject json)
    {
        this.loginBonusId = json.GetInt("loginBonusId");
        this.loginCount = json.GetInt("loginCount");
    }

    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM() { }

}
