/*
 * Handles a start reply by copying "startId" into the static APISocketMultiCommon.startId, shared
 * state that each later start reply overwrites; GetResponse assigns none of this object's own
 * fields.
 */
using System.Collections.Generic;

//マルチ開始
public class APISocketCallbackMatchingStartMulti : APISocketCallbackBase
{
    public int isSuccess;   //1:イベントの参加に成功 2:イベントの参加に失敗 
    public DungeonStartData worldStartInfo;
    public List<APISocketMultiUser> userList;

    public APISocketCallbackMatchingStartMulti()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        //param
        APISocketMultiCommon.startId = json.GetInt("startId");
    }
}
