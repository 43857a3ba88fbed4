/*
 * Fills roomList from a room-list reply. The list is created before any check, so callers get an
 * empty list, not null, when "roomList" is missing or fails IsProperArray on "roomId". Otherwise
 * each non-null element becomes one APISocketMatchingCommonRoom.
 */
using System.Collections.Generic;

//ルームリストの取得
public class APISocketCallbackMatchingGetRoomList : APISocketCallbackBase
{
    public List<APISocketMatchingCommonRoom> roomList;

    public APISocketCallbackMatchingGetRoomList()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        roomList = new List<APISocketMatchingCommonRoom>();
        //対戦相手がいないとき
        if(json.HasField("roomList") == false)
        {
            return;
        }
        {
            JSONObject roomListJSON = json.GetJSONObject("roomList");
            //対戦相手がいないとき
            if(roomListJSON.IsProperArray("roomId") == false)
            {
                return;
            }
            for (int i = 0; i < roomListJSON.Count; ++i)
            {
                // Null elements are skipped, so roomList can end up shorter than Count.
                if (roomListJSON[i] == null)
                {
                    continue;
                }
                roomList.Add(new APISocketMatchingCommonRoom(roomListJSON[i]));
            }
        }
    }
}
