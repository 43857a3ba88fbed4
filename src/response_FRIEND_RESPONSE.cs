/*
 * Wraps the response to a friend reply; the constructor reads no fields.
 */
using UnityEngine;
using JsonFx.Json;

public class response_FRIEND_RESPONSE : responseBase
{
	public response_FRIEND_RESPONSE (JSONObject json)
	{
	}
}
