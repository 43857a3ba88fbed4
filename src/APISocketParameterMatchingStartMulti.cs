//対戦開始
public class APISocketParameterMatchingStartMulti : APISocketParameterBase
{
    /// <summary>
    /// APISocketMatching.StartMulti sets this before the request is sent.
    /// </summary>
    public int roomId;

    public APISocketParameterMatchingStartMulti()
    {

    }

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("roomId", roomId);
    }
}
