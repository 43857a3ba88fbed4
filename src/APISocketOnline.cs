/*
 * Maps each incoming activity id to the response class that parses it, and holds the request and
 * response classes for debug chat and room matching. The static constructor fills the table once,
 * before the first GetBase call; APISocket.OnReceived then asks GetBase for a fresh object and
 * calls its GetResponse with the whole message. Request classes override SetRequest to add their
 * fields to a message that Send serializes; response classes copy fields from the JSON into public
 * members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class APISocketOnline
{
	//
	// activity id から 瞬時にCallback情報を取り出すためのテーブル
	//
	static Dictionary<int, Type> m_socket_id_to_callback_class;
	/// <summary>
	/// Add throws on a repeated key, so a duplicate id here would make the type initializer fail
	/// and every GetBase call throw TypeInitializationException. Several ids share a class:
	/// ENTER_ROOM and ENTER_ROOM_INFO both parse as APISocketCallbackMatchingEnterRoom, and the
	/// exit and destroy pairs work the same way.
	/// </summary>
	static APISocketOnline() {
		var table = new Dictionary<int, Type>();

		table.Add(APISocketId.DEBUG_SEND_CHAT_AS_STRING,		typeof(APISocketCallbackDebugSendChatAsString));
		table.Add(APISocketId.DEBUG_SEND_CHAT_AS_INT,				typeof(APISocketCallbackDebugSendChatAsInt));
		table.Add(APISocketId.SYSTEM_CLOSE_USER,							typeof(APISocketCallbackSystemCloseUser));
		table.Add(APISocketId.MATHING_GET_ROOM_LIST,					typeof(APISocketCallbackMatchingGetRoomList));
		table.Add(APISocketId.MATHING_CREATE_ROOM,						typeof(APISocketCallbackMatchingCreateRoom));
		table.Add(APISocketId.MATHING_ENTER_ROOM,						typeof(APISocketCallbackMatchingEnterRoom));
		table.Add(APISocketId.MATHING_ENTER_ROOM_INFO,				typeof(APISocketCallbackMatchingEnterRoom));
		table.Add(APISocketId.MATHING_EXIT_ROOM,							typeof(APISocketCallbackMatchingExitRoom));
		table.Add(APISocketId.MATHING_EXIT_ROOM_INFO,				typeof(APISocketCallbackMatchingExitRoom));
		table.Add(APISocketId.MATHING_DESTROY_ROOM,					typeof(APISocketCallbackMatchingDestroyRoom));
		table.Add(APISocketId.MATHING_DESTROY_ROOM_INFO,			typeof(APISocketCallbackMatchingDestroyRoom));
		table.Add(APISocketId.MATHING_START_MULTI,						typeof(APISocketCallbackMatchingStartMulti));
		table.Add(APISocketId.MATHING_RETURN_ROOM_FOR_HOST,	typeof(APISocketCallbackMatchingReturnRoomForHost));
    table.Add(APISocketId.MATHING_GET_TIMER,	            typeof(APISocketCallbackMatchingGetTimer));
    table.Add(APISocketId.MATHING_REQUEST_PERMIT,	        typeof(APISocketCallbackMatchingRequestPermit));
		table.Add(APISocketId.MATHING_RESPOND_PERMIT,	        typeof(APISocketCallbackMatchingRespondPermit));
		table.Add(APISocketId.MATHING_UPDATE_ROOM_INFO,	      typeof(APISocketCallbackMatchingUpdateRoomInfo));
		table.Add(APISocketId.MATHING_GET_ROOM_DETAIL,	      typeof(APISocketCallbackMatchingGetRoomDetail));

		table.Add(APISocketId.MULTI_READY,										typeof(APISocketCallbackMultiReady));
		table.Add(APISocketId.MULTI_COMMAND,									typeof(APISocketCallbackMultiCommand));
		table.Add(APISocketId.MULTI_FINISH_PUZZLE,						typeof(APISocketCallbackMultiFinishPuzzle));
		table.Add(APISocketId.MULTI_START_TURN,							typeof(APISocketCallbackMultiStartTurn));
		table.Add(APISocketId.MULTI_CONTINUE,								typeof(APISocketCallbackMultiContinue));
		table.Add(APISocketId.MULTI_RETURN_ROOM,							typeof(APISocketCallbackMultiReturnRoom));
		table.Add(APISocketId.MULTI_RESULT,									typeof(APISocketCallbackMultiResult));
		table.Add(APISocketId.MULTI_DAMAGED,									typeof(APISocketCallbackMultiDamaged));
		table.Add(APISocketId.MULTI_DEAD_PLAYER,							typeof(APISocketCallbackMultiDeadPlayer));
		table.Add(APISocketId.MULTI_START_ENEMY,							typeof(APISocketCallbackMultiStartEnemy));
		table.Add(APISocketId.MULTI_END,											typeof(APISocketCallbackMultiEnd));

		m_socket_id_to_callback_class = table;
	}
	/// <summary>
	/// Returns null for ids not in the table, such as 0; otherwise it creates a new instance
	/// through the parameterless constructor each listed class needs, so no state is shared between
	/// messages.
	/// </summary>
	public static APISocketCallbackBase GetBase( int socket_id ) {
		Type type;
		if ( !m_socket_id_to_callback_class.TryGetValue( socket_id, out type ) ) {
			return null;
		}
		return (APISocketCallbackBase)Activator.CreateInstance( type );
	}
}


///////////////////////////////////////////////
//
//   以下 API メッセージの定義
//
///////////////////////////////////////////////

/// <summary>
/// ダミー int send 
/// </summary>
public class APISocketParameterDebugSendChatAsInt : APISocketParameterBase
{
	public int number;
	private string KEY_NUMBER = "NUMBER";
	public APISocketParameterDebugSendChatAsInt() { }

	/// <summary>
	/// メッセージを整形するはなし
	/// unitテストのときにはまとめてDictionaryに入ってるのでそこで使われる
	/// </summary>
	/// <param name="message">Message.</param>
	public override void SetRequest( APISocketMessage message ) {
		// The int overload stores number as text, so 7 goes out as "7" under NUMBER.
		message.AddMessageParam( KEY_NUMBER, number );
	}
}

public class APISocketCallbackDebugSendChatAsInt : APISocketCallbackBase
{
	int m_num;

	private string KEY_NUMBER = "NUMBER";

	public APISocketCallbackDebugSendChatAsInt() {
		m_num = 0;
	}

	public int Num {
		get { return m_num; }
		set { m_num = value; }
	}
	public void DumpLog () {
		Debug.Log ( "## APISocketCallbackDebugSendChatAsInt" );
		Debug.Log ( "# num = " + m_num );
	}
	
	/// <summary>
	/// Reads NUMBER from the top level of the whole response and overwrites m_num, which starts at
	/// 0.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		int num = json.GetInt ( KEY_NUMBER );
		m_num = num;
	}
}

/// <summary>
/// ダミーTEST send 
/// </summary>
public class APISocketParameterDebugSendChatAsString : APISocketParameterBase
{
	const string KEY_TEXT			= "TEXT";

	string m_text;
	public string text;

	public APISocketParameterDebugSendChatAsString() { }

	public string Text {
		get { return m_text; }
		set { m_text = value; }
	}

	/// <summary>
	/// メッセージを整形するはなし
	/// unitテストのときにはまとめてDictionaryに入ってるのでそこで使われる
	/// </summary>
	/// <param name="message">Message.</param>
	public override void SetRequest( APISocketMessage message ) {
		// Sends m_text, which the Text property sets, through the string overload unchanged.
		message.AddMessageParam( KEY_TEXT, m_text );
	}
}

public class APISocketCallbackDebugSendChatAsString : APISocketCallbackBase
{
	const string KEY_TEXT = "TEXT";

	string m_text;

	public APISocketCallbackDebugSendChatAsString() {
		m_text = string.Empty;
	}

	public string Text {
		get { return m_text; }
		set { m_text = value; }
	}
	public void DumpLog () {
		Debug.Log ( "## APISocketCallbackDebugSendChatAsString" );
		Debug.Log ( "# text = " + m_text );
	}
	/// <summary>
	/// Reads TEXT from the top level of the response into m_text, replacing the empty default.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		string text = json.GetString ( KEY_TEXT );
		m_text = text;
	}
}

/// <summary>
/// マルチプレイ->ルーム作成
/// </summary>
public class APISocketParameterMatchingCreateRoom : APISocketParameterBase
{
	public int userId;							//! ユーザーID
	public int dungeonId;						//! ダンジョンID
	public int deckNumber;					//! デッキ番号
	public string roomMessage;			//! ルーム文言
	public MatchingRoomPolicyBit roomPolicy;						//! ルームポリシー(マッチング形式)
	public MatchingRecruitmentPolicyBit recruitmentPolicy;	//! 募集ポリシー(募集条件)
	
	public APISocketParameterMatchingCreateRoom() { }

	/// <summary>
	/// The enum policies are cast to int and then stored as text like the other integers;
	/// roomMessage is stored as given.
	/// </summary>
	public override void SetRequest( APISocketMessage message ) {
		message.AddMessageParam( "userId", userId );
		message.AddMessageParam( "dungeonId", dungeonId );
		message.AddMessageParam( "deckNumber", deckNumber );
		message.AddMessageParam( "roomMessage", roomMessage );
		message.AddMessageParam( "roomPolicy", (int)roomPolicy );
		message.AddMessageParam( "recruitmentPolicy", (int)recruitmentPolicy );
	}
}

public class APISocketCallbackMatchingCreateRoom : APISocketCallbackBase
{
	public int roomId;										//! ルームID
	public MatchingRoomStatus roomStatus;	//! ルームステータス
	public int roomNumber;								//! プレイヤー人数(現在)
	public APISocketMatchingCommonUser userInfo;	//! ユーザー情報(自分)
	
	public APISocketCallbackMatchingCreateRoom() { }
	
	/// <summary>
	/// userInfo is built from the userInfo sub-object; roomStatus is the raw integer cast to
	/// MatchingRoomStatus, so a value with no named member is kept as is.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		roomId = json.GetInt( "roomId" );
		roomStatus = (MatchingRoomStatus)json.GetInt( "roomStatus" );
		roomNumber = json.GetInt( "roomNumber" );
		userInfo = new APISocketMatchingCommonUser( json.GetJSONObject( "userInfo" ) );
	}
}

/// <summary>
/// マルチプレイ->ルーム作成解除
/// </summary>
public class APISocketParameterMatchingDestroyRoom : APISocketParameterBase
{
	public int roomId;						//! ルームID
	
	public APISocketParameterMatchingDestroyRoom() { }

	public override void SetRequest( APISocketMessage message ) {
		message.AddMessageParam( "roomId", roomId );
	}
}

public class APISocketCallbackMatchingDestroyRoom : APISocketCallbackBase
{
	public int roomId;										//! ルームID
	public MatchingRoomStatus roomStatus;	//! ルームステータス
	
	public APISocketCallbackMatchingDestroyRoom() { }
	
	/// <summary>
	/// Parses replies for both MATHING_DESTROY_ROOM and MATHING_DESTROY_ROOM_INFO, as mapped in the
	/// static constructor.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		roomId = json.GetInt( "roomId" );
		roomStatus = (MatchingRoomStatus)json.GetInt( "roomStatus" );
	}
}

/// <summary>
/// マルチプレイ->ルーム入室
/// </summary>
public class APISocketParameterMatchingEnterRoom : APISocketParameterBase
{
	public int roomId;						//! ルームID
	public int deckNumber;				//! デッキ番号
	public int userId;				//! ユーザー
	
	public APISocketParameterMatchingEnterRoom() { }
	
	public override void SetRequest( APISocketMessage message ) {
		message.AddMessageParam( "roomId", roomId );
        // The userId param comes from NpOAuthController.getUserId(), so the userId field does not
        // affect the request.
        message.AddMessageParam("userId", NpOAuthController.getUserId());
		message.AddMessageParam( "deckNumber", deckNumber );
	}
}

public class APISocketCallbackMatchingEnterRoom : APISocketCallbackBase
{
	public int isSuccess;											//! 処理できたかどうか
	public int roomId;												//! ルームID
	public MatchingRoomStatus roomStatus;			//! ルームステータス
	public int roomNumber;										//! プレイヤー人数(現在)
	public List<APISocketMatchingCommonUser> userList;	//! ユーザー情報リスト
	
	public APISocketCallbackMatchingEnterRoom() { }
	
	/// <summary>
	/// Serves both ENTER_ROOM and ENTER_ROOM_INFO. userList is always a new list: empty when the
	/// field is absent or not an array, otherwise one entry per element, in order.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		isSuccess = json.GetInt( "isSuccess" );
		roomId = json.GetInt( "roomId" );
		roomStatus = (MatchingRoomStatus)json.GetInt( "roomStatus" );
		roomNumber = json.GetInt( "roomNumber" );
		userList = new List<APISocketMatchingCommonUser>();
		if ( json.HasField( "userList" ) ) {
			JSONObject node = json.GetJSONObject( "userList" );
			if ( node.IsArray ) {
				for ( int i = 0; i < node.Count; i++ ) {
					userList.Add( new APISocketMatchingCommonUser( node[ i ] ) );
				}
			}
		}
	}
}

/// <summary>
/// マルチプレイ->ルーム退室
/// </summary>
public class APISocketParameterMatchingExitRoom : APISocketParameterBase
{
	public int roomId;					//! ルームID
	
	public APISocketParameterMatchingExitRoom() { }

	public override void SetRequest( APISocketMessage message ) {
		message.AddMessageParam( "roomId", roomId );
	}
}

public class APISocketCallbackMatchingExitRoom : APISocketCallbackBase
{
	public int isSuccess;					//! 成功したかどうか
	public int roomId;						//! ルームID
	public int userId;						//! ユーザーID(退室した人)
	public MatchingRoomStatus roomStatus;	//! ルームステータス
	
	public APISocketCallbackMatchingExitRoom() { }
	
	/// <summary>
	/// Parses replies for both MATHING_EXIT_ROOM and MATHING_EXIT_ROOM_INFO.
	/// </summary>
	public override void GetResponse ( JSONObject json ) {
		isSuccess = json.GetInt( "isSuccess" );
		roomId = json.GetInt( "roomId" );
		userId = json.GetInt( "userId" );
		roomStatus = (MatchingRoomStatus)json.GetInt( "roomStatus" );
	}
}

/// <summary>
/// マルチプレイ
/// </summary>
public class APISocketParameterMatchingGetRoomDetail : APISocketParameterBase
{
	public int roomId;
	public int roomNumber;
	
	public APISocketParameterMatchingGetRoomDetail() { }
	
	/// <summary>
	/// Both values go out as text; replies for this id are parsed by
	/// APISocketCallbackMatchingGetRoomDetail through the table.
	/// </summary>
	public override void SetRequest( APISocketMessage message ) {
		message.AddMessageParam( "roomId", roomId );
		message.AddMessageParam( "roomNumber", roomNumber );

	}
}
