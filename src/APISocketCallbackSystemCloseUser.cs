/*
 * Parses a socket message about a user leaving. It reads the user id, the close reason and the
 * room status from JSON into public fields, and DumpLog can print them.
 */
using UnityEngine;

public class APISocketCallbackSystemCloseUser : APISocketCallbackBase
{
	public	int						userId;						// ユーザーID
	public	APISocketCallbackSystemCommon.CLOSE_TYPE	type;	// 終了理由
	public	MatchingRoomStatus					roomStatus;			// 現在のルームステータス(締め切り前SEND/締め切り後RECV)


	public APISocketCallbackSystemCloseUser()
	{
		userId 			= 0;
		// Zero is not a named CLOSE_TYPE member, because TIMEOUT starts at 1, so a fresh instance
		// holds no close reason until GetResponse runs.
		type			= 0;
		roomStatus		= 0;
	}


	public override void GetResponse(JSONObject json)
	{
		userId 			= json.GetInt("userId");
		// The integer is cast straight to the enum without a range check, so a code other than 1
		// or 2 is kept as an unnamed enum value.
		type 			= (APISocketCallbackSystemCommon.CLOSE_TYPE)json.GetInt("closeType");
		roomStatus		= (MatchingRoomStatus)json.GetInt("roomStatus");
	}

	public void DumpLog()
	{
		Debug.Log("## APISocketCallbackSystemCloseUser");

		Debug.Log("# userId = " + userId);
		Debug.Log("# type = " + type);
		Debug.Log("# roomStatus = " + roomStatus);
	}
}
