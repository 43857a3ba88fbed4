/*
 * Parses the reply to a join request. permitStatus is the integer code cast to
 * MatchingPermitStatus, and userList holds one APISocketMatchingCommonUser per element of
 * "userList".
 */
using System.Collections.Generic;

//マッチング許可
public class APISocketCallbackMatchingRespondPermit : APISocketCallbackBase
{
    public MatchingPermitStatus permitStatus;   //許可ステータス 1:許可する 2:拒否する
    public List<APISocketMatchingCommonUser> userList;  //プレイヤーの情報

    public APISocketCallbackMatchingRespondPermit()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        //param
        permitStatus                = (MatchingPermitStatus)json.GetInt("permitStatus");
        // Created before the HasField check so userList is an empty list, never null, when the
        // reply carries no users.
        userList = new List<APISocketMatchingCommonUser>();
        if (json.HasField("userList"))
        {
            JSONObject userListJSON = json.GetJSONObject("userList");
            for (int i = 0; i < userListJSON.Count; ++i)
            {
                userList.Add(new APISocketMatchingCommonUser(userListJSON[i]));
            }
        }
    }
}
