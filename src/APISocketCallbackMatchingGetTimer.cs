/// <summary>
/// Reads a room status code and a time value from a timer reply; the status integer is cast
/// straight to MatchingRoomStatus with no range check.
/// </summary>
public class APISocketCallbackMatchingGetTimer : APISocketCallbackBase
{
    public MatchingRoomStatus roomStatus;   //部屋の状態 1:募集中 2:一時募集中 3:戦闘中
    public int time;

    public APISocketCallbackMatchingGetTimer()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        roomStatus          = (MatchingRoomStatus)json.GetInt("roomStatus" );

        //param
        time                = json.GetInt("time" );
    }
}
