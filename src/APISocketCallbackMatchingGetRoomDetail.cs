/*
 * Parses a room-detail reply into `room`, built from the "roomInfo" object, and `users`, one
 * APISocketMatchingCommonUser per element of the "userList" nested inside that same object. Each
 * call replaces both fields with new objects.
 */
using System.Collections.Generic;

//マッチング部屋入室推移
public class APISocketCallbackMatchingGetRoomDetail : APISocketCallbackBase
{
    public APISocketMatchingCommonRoom room;
    public List<APISocketMatchingCommonUser> users;     //対戦設定するときに入室推移で帰ってくるデータでオーナーの情報で上書きする

    public APISocketCallbackMatchingGetRoomDetail()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        JSONObject roomJSON = json.GetJSONObject("roomInfo");
        room = new APISocketMatchingCommonRoom( roomJSON );
        users = new List<APISocketMatchingCommonUser>();

        JSONObject usersJSON = roomJSON.GetJSONObject("userList");
        for (int i = 0; i < usersJSON.Count; ++i)
        {
            users.Add(new APISocketMatchingCommonUser(usersJSON[i]));
        }
    }
}
