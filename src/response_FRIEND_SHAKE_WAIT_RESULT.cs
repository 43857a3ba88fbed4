/*
 * Holds the shake friend-request result code read from the response.
 */
using UnityEngine;
using JsonFx.Json;


public class response_FRIEND_SHAKE_WAIT_RESULT : responseBase
{
	public int friendApplicationShakeResult;

	public response_FRIEND_SHAKE_WAIT_RESULT( JSONObject json )
	{
		friendApplicationShakeResult = json.GetInt( "friendApplicationShakeResult" );
	}

	/// <summary>
	/// Only a code of exactly 1 counts as valid.
	/// </summary>
	public bool IsValid()
	{
		return friendApplicationShakeResult == 1;
	}
}
