//マッチング要求
public class APISocketCallbackMatchingRequestPermit : APISocketCallbackBase
{
    public MatchingRequestType requestType;     //申請要求 1:参加要求 2:退出要求
    public APISocketMatchingCommonUser userInfo;

    public APISocketCallbackMatchingRequestPermit()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        //param
        requestType = (MatchingRequestType)json.GetInt("requestType");
        // Built from the nested "userInfo" object, so the APISocketMatchingCommonUser rules apply,
        // such as the "NoName" nickname fallback.
        userInfo = new APISocketMatchingCommonUser(json.GetJSONObject("userInfo"));
    }
}
