/*
 * Holds static state shared by every multiplayer socket request: the host flag, the room id and a
 * start id. SetCommon stamps each outgoing message with roomId, userId and the current syncId.
 * GetResponse copies syncId back from replies, so the next request carries the value the server
 * last sent.
 */
using UnityEngine;

public class APISocketMultiCommon
{
	public enum ENEMY_ATTACK_TYPE
	{
		ATTACK = 0,					// 攻撃
		BLOCK,						// 行動予告
		STATUS,						// バフ・デバフ
	}

	public enum SYNC_STATUS
	{
		NOT_YET = 0,				// まだ全て終わっていない
		COMPLETE,					// 全て終わった
		WAITING,					// 待ち状態
	}

	public 	static bool	isHost									= false;


	public static int[] debug_user_id = new int[]{ 304427, 304446, 304452, 304454 };

	public static int	roomId									= 0;
	public static int 	startId									= 0;

	public static bool IsHost()
	{
		return isHost;
	}

	// 共通パラメータをセット
	public static void SetCommon(APISocketMessage message)
	{
		// 部屋ID
		SetRoomId(message);
		// ユーザーID
		SetUserId(message);
		// シンクナンバー
		message.AddMessageParam("syncId", APISocket.Instance.syncId);
	}

	// 部屋ID
	public static void SetRoomId(APISocketMessage message)
	{
		message.AddMessageParam("roomId", roomId);		
	}

	// ユーザーID
	public static void SetUserId(APISocketMessage message)
	{
		// Before OAuth is initialized, the temporary user id from APISocket is sent in its place,
		// so the userId parameter is always filled.
		if(NpOAuthController.isInitialized())
		{
			message.AddMessageParam("userId", NpOAuthController.getUserId());
		}
		else
		{
			message.AddMessageParam("userId", APISocket.Instance.GetTmpUserId());			
		}
	}

	// リクエスト時の身体情報（必要パラメータのみ）
	public static void SetRequestParams(APISocketMessage message)
	{
		message.AddMessageParam("needRequestParams", 1);
	}

	// レスポンス時の共通情報
	public static void GetResponse(JSONObject json)
	{
		// syncId is replaced only when the reply has that field; otherwise the previous value
		// stays and is sent again by SetCommon.
		if(json.HasField("syncId"))
		{
			APISocket.Instance.syncId 		= json.GetInt("syncId");
		}
	}
}
