/// <summary>
/// Writes a join or leave request for a room: the request type as its integer code, then the room
/// id and the deck number.
/// </summary>
public class APISocketParameterMatchingRequestPermit : APISocketParameterBase
{
    public MatchingRequestType requestType;
    public int roomId;
    public int deckNumber;

    public APISocketParameterMatchingRequestPermit()
    {

    }

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("requestType", (int)requestType);
        message.AddMessageParam("roomId", roomId);
        message.AddMessageParam("deckNumber", deckNumber);
    }
}
