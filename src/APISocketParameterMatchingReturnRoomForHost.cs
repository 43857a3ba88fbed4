/// <summary>
/// Writes roomId and userId into a socket message; each is sent as assigned, or 0 if never set.
/// </summary>
public class APISocketParameterMatchingReturnRoomForHost : APISocketParameterBase
{
    public int roomId;
    public int userId;

    public APISocketParameterMatchingReturnRoomForHost()
    {

    }

    public override void SetRequest(APISocketMessage message)
    {
        //param
        message.AddMessageParam("roomId", roomId);
        message.AddMessageParam("userId", userId);
    }
}
