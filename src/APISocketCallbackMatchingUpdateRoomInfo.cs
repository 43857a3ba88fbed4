/*
 * Reads back the room message and the two policy bit fields from the "requestParams" object nested
 * in an update reply.
 */
using UnityEngine;
using System.Text;

//マッチング　ルーム情報やポリシー更新
public class APISocketCallbackMatchingUpdateRoomInfo : APISocketCallbackBase
{
    public string roomMessage;    //ルーム投稿メッセージ
    public int roomPolicy;    //ルーム参加希望規約 ビット管理（2^N）
    public int recruitmentPolicy; //参加者募集ポリシー ビット管理（2^N）

    public APISocketCallbackMatchingUpdateRoomInfo()
    {

    }

    public override void  GetResponse(JSONObject json)
    {
        JSONObject request = json.GetJSONObject("requestParams");
        // When that lookup yields null, a warning is logged and the fields keep their previous
        // values, which are null and 0 on a fresh instance.
        if(request == null)
        {
            Debug.LogWarning("no exist requestParams");
            return;
        }
        roomMessage = request.GetString("roomMessage");
        roomPolicy = request.GetInt("roomPolicy");
        recruitmentPolicy = request.GetInt("recruitmentPolicy");
    }
}
