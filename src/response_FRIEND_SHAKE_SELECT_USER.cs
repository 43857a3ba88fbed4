/*
 * Wraps the response to a shake user selection; the constructor reads no fields.
 */
using UnityEngine;
using JsonFx.Json;

public class response_FRIEND_SHAKE_SELECT_USER : responseBase {
	public response_FRIEND_SHAKE_SELECT_USER( JSONObject json ) {
	}
}
