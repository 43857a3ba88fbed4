/// <summary>
/// Reads only "roomStatus" from a reply and casts it directly to MatchingRoomStatus, without
/// checking that the code is known.
/// </summary>
public class APISocketCallbackMatchingReturnRoomForHost : APISocketCallbackBase
{
    public MatchingRoomStatus roomStatus;   //部屋ステータス 1:募集中 2:一時募集中 3:戦闘中

    public APISocketCallbackMatchingReturnRoomForHost()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        //param
        roomStatus          = (MatchingRoomStatus)json.GetInt("roomStatus");
    }
}
