/// <summary>
/// ユーザー情報取得: {"userData": {response_USER_DATA}}.
/// </summary>
public class response_GET_USER_INFO : responseBase
{
	public response_USER_DATA userData;

	public response_GET_USER_INFO(JSONObject json)
	{
		// The nested userData object goes straight to response_USER_DATA, and CreateUserData below
		// only delegates to it, so all field mapping lives there.
		this.userData = new response_USER_DATA(json.GetJSONObject("userData"));
	}

	public userData CreateUserData()
	{
		return this.userData.CreateUserData();
	}
}
