//マッチング応答
public class APISocketParameterMatchingRespondPermit : APISocketParameterBase
{
    public int roomId;
    public int userId;
    public MatchingPermitStatus permitStatus;

    public APISocketParameterMatchingRespondPermit()
    {

    }

    public override void SetRequest(APISocketMessage message)
    {
        //param
        message.AddMessageParam("roomId", roomId);
        // userId is written as whatever was assigned, 0 when the caller never sets it.
        message.AddMessageParam("userId", userId);
        // The permit status goes out as its integer code.
        message.AddMessageParam("permitStatus", (int)permitStatus);
    }
}
