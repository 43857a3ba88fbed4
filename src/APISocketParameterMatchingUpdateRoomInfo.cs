//部屋の情報修正
public class APISocketParameterMatchingUpdateRoomInfo : APISocketParameterBase
{
    public int roomId;
    public string roomMessage;    //ルーム投稿メッセージ
    public int roomPolicy;    //ルーム参加希望規約 ビット管理（2^N）
    public int recruitmentPolicy; //参加者募集ポリシー ビット管理（2^N）

    public APISocketParameterMatchingUpdateRoomInfo()
    {

    }

    public override void SetRequest(APISocketMessage message)
    {
        //param
        message.AddMessageParam("needRequestParams", 1);
        message.AddMessageParam("roomId", roomId);
        message.AddMessageParam("roomMessage", roomMessage);
        // The policies are plain ints written unchanged, so callers combine the bit values
        // themselves.
        message.AddMessageParam("roomPolicy", roomPolicy);
        message.AddMessageParam("recruitmentPolicy", recruitmentPolicy);
    }
}
