//ルームリストの取得
public class APISocketParameterMatchingGetRoomList : APISocketParameterBase
{
    public int roomNumber;
    public MatchingRoomPolicyBit roomPolicy;
    public MatchingRecruitmentPolicyBit recruitmentPolicy;
    public MatchingDungeonLevelBit dungeonLevel;
    public bool isShowClearedQuest;

    public APISocketParameterMatchingGetRoomList()
    {

    }

    /// <summary>
    /// Enum filters are written as their integer values and the boolean as 1 or 0.
    /// </summary>
    public override void SetRequest(APISocketMessage message)
    {
        // roomNumber is written only when positive, so 0 or a negative value leaves the key out of
        // the message entirely.
        if (roomNumber > 0)
        {
            message.AddMessageParam("roomNumber", roomNumber);
        }
        message.AddMessageParam("roomPolicy", (int)roomPolicy);
        message.AddMessageParam("recruitmentPolicy", (int)recruitmentPolicy);
        message.AddMessageParam("dungeonLevel", (int)dungeonLevel);
        message.AddMessageParam("isShowClearedQuest", isShowClearedQuest ? 1 : 0);
    }
}
