/*
 * Wraps the response to setting a favourite monster; the constructor reads no fields.
 */
using UnityEngine;
using JsonFx.Json;

public class response_MONSTER_SET_FAVORITE : responseBase {
	public response_MONSTER_SET_FAVORITE (JSONObject json) {

	}
}
