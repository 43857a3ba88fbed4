/// <summary>
/// Holds the numeric activity ids that key requests, registered callbacks and the response table in
/// APISocketOnline; GetActivityId converts an id to the text placed in the activityId header.
/// </summary>
public class APISocketId
{
	// ここから下はバックエンドに fixture を書いて連携テストのために作った。いっこ消せば連携テストで使える。
	public const int DEBUG_SEND_CHAT_AS_STRING	= 999801;
	public const int DEBUG_SEND_CHAT_AS_INT			= 999802;

	/// <summary>
	/// OnReceived_IsError skips every error check for this id.
	/// </summary>
	public const int SYSTEM_CLOSE_USER							= 120001;

	// マルチの中身
	public const int MATHING_GET_ROOM_LIST					= 120101;
	public const int MATHING_CREATE_ROOM						= 120102;
	public const int MATHING_ENTER_ROOM							= 120103;
	public const int MATHING_ENTER_ROOM_INFO				= 120104;
	public const int MATHING_EXIT_ROOM							= 120105;
	public const int MATHING_EXIT_ROOM_INFO					= 120106;
	public const int MATHING_DESTROY_ROOM						= 120107;
	public const int MATHING_DESTROY_ROOM_INFO			= 120108;
	public const int MATHING_RETURN_ROOM_FOR_HOST		= 120111;
	public const int MATHING_GET_TIMER							= 120112;
	public const int MATHING_REQUEST_PERMIT					= 120113;
	public const int MATHING_RESPOND_PERMIT					= 120114;
	public const int MATHING_UPDATE_ROOM_INFO				= 120115;
	public const int MATHING_GET_ROOM_DETAIL				= 120116;

	/// <summary>
	/// OnReceived_IsError tests for this id to show the debug world-top dialog.
	/// </summary>
	public const int MATHING_START_MULTI						= 120109;

	public const int MULTI_READY										= 120201;
	public const int MULTI_COMMAND									= 120204;
	public const int MULTI_FINISH_PUZZLE						= 120206;
	public const int MULTI_START_TURN								= 120209;
	public const int MULTI_CONTINUE									= 120210;
	public const int MULTI_RETURN_ROOM							= 120211;
	public const int MULTI_RESULT										= 120212;
	public const int MULTI_DAMAGED									= 120213;
	public const int MULTI_DEAD_PLAYER							= 120214;
	public const int MULTI_START_ENEMY							= 120215;
	public const int MULTI_END											= 120216;

	public APISocketId(){ }

	/// <summary>
	/// D6 pads to at least six digits with leading zeros: 42 becomes "000042", while the six-digit
	/// ids here stay as written.
	/// </summary>
	public static string GetActivityId(int id)
	{
		return string.Format ("{0:D6}", id);
	}
}
