/// <summary>
/// Creates an APISocketCallbackMatchingGetRoomList and lets its GetResponse method read the whole
/// response JSON into it.
/// </summary>
public class response_MULTI_GET_ROOM_LIST : responseBase
{
    public APISocketCallbackMatchingGetRoomList roomList;

    public response_MULTI_GET_ROOM_LIST(JSONObject json)
    {
        this.roomList = new APISocketCallbackMatchingGetRoomList();
        this.roomList.GetResponse(json);
    }
}
